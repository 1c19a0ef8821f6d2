/*
 * Shows msg once per prefsStr key. On the first Awake it stores a marker in PlayerPrefs, saves,
 * and opens the message through UImgr.
 */
using UnityEngine;

public class TutoMsgUI : MonoBehaviour
{
    public string prefsStr;
    public string msg;

    void Awake()
    {
        string str = PlayerPrefs.GetString(prefsStr);
        if (string.IsNullOrEmpty(str))
        {
            PlayerPrefs.SetString(prefsStr, "COMPLETE");
            PlayerPrefs.Save();
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(msg);
        }
    }
}
