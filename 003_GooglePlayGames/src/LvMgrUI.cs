/*
 * Shows the nickname, level and experience fill. Through SetLv it also triggers the level-up popup
 * and, when a lock manager sits on the same object, asks it to recheck unlocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvMgrUI : SingletonMonoBehaviour<LvMgrUI>
{
    public Image expimage;
    public Text lvStr;
    public Text expStr;

    public Text nickStr;

    MainLvLockMgrUI lockMgrUI;

    public GameObject adBoxPanel;

    private void Start()
    {
        lockMgrUI = GetComponent<MainLvLockMgrUI>();
        if (nickStr != null)
        {
            string nick = SingletonMonoBehaviour<GameOption>.Instance.nick;
            nickStr.text = nick.ToString();
        }
        SetLv();
    }

    void CheckLvUp()
    {
        bool isLvUp = Singleton<LvMgr>.Instance.IsLvUp();

        if (isLvUp)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowLvUp(Singleton<LvMgr>.Instance.difference);
        }
    }

    public void SetLv()
    {
        int lv = Singleton<LvMgr>.Instance.lv;
        lvStr.text = lv.ToString();

        float e = Singleton<LvMgr>.Instance.GetExpRate();
        expimage.fillAmount = e;

        // A rate of 0.4567 shows as 45.7%.
        expStr.text = string.Format("{0}%", (e * 100f).ToString("N1"));

        // Pending level-ups are only shown in the MAIN scene; elsewhere IsLvUp isn't called, so
        // the gain stays pending until SetLv runs there.
        if(SingletonMonoBehaviour<Main>.Instance.GetSceneType() == SceneType.MAIN)
        {
            CheckLvUp();
        }

        if (lockMgrUI != null)
        {
            lockMgrUI.CheckUnLock();
        }
    }

    void CheckAdBox()
    {
        int lv = Singleton<LvMgr>.Instance.lv;

        if (lv < Define.CHECK_AD_BOX_LV)
        {
            return;
        }

        string str = PlayerPrefs.GetString("CHECK_AD_BOX_FIRST");

        if (string.IsNullOrEmpty(str))
        {
            adBoxPanel.SetActive(true);
            PlayerPrefs.SetString("CHECK_AD_BOX_FIRST", "COMPLETE");
            PlayerPrefs.Save();
        }
    }
}
