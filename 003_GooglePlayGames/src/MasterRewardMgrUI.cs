using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup for the rewards an operator sent. The reward string holds entries split by '|', each
/// "TYPE,field,field..." with TYPE a RewardType name (the layout GetRankReward also uses); each
/// entry is granted and shown by its own MasterRewardUI row.
/// </summary>
public class MasterRewardMgrUI : MonoBehaviour
{
    public Transform parent;
    public Button close;
    List<MasterRewardUI> uis = new List<MasterRewardUI>();

    void Awake()
    {
        close.onClick.AddListener(() =>
        {
            OnClose();
        });
    }

    public void Set(string reward)
    {
        uis.ForEach(u => u.gameObject.SetActive(false));
        string[] infos = reward.Split('|');
        int count = 0;
        for (int i = 0; i < infos.Length; i++)
        {
            // Entries end with '|', so the last split part is empty.
            if (string.IsNullOrEmpty(infos[i]))
                continue;

            string[] info = infos[i].Split(',');
            RewardType type = (RewardType)Enum.Parse(typeof(RewardType), info[0]);
            if (uis.Count <= count)
            {
                GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/MasterRewardUI");
                obj.transform.SetParent(parent, false);
                uis.Add(obj.GetComponent<MasterRewardUI>());
            }
            uis[count].gameObject.SetActive(true);
            uis[count].Init(type, info);
            count++;
        }
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
    }

    void OnClose()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        gameObject.SetActive(false);
    }
}
