/*
 * Waits one second after Awake, then activates the floor info panel and the floor list.
 */
using UnityEngine;

public class TowerMainUI : MonoBehaviour
{
    public TowerInfoUI infoUI;
    public TowerMgrUI mgrUI;

    void Awake()
    {
        Invoke("Active", 1.0f);
    }

    void Active()
    {
        infoUI.gameObject.SetActive(true);
        mgrUI.gameObject.SetActive(true);
    }
}
