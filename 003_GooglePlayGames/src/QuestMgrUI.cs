/*
 * Builds one quest button per quest script when it wakes up and hides the button at the STAGE_10
 * position. Each time it is enabled it pushes the current QuestMgr values into the buttons by
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
public partial class QuestMgrUI : SingletonMonoBehaviour<QuestMgrUI>
{
    public Transform parent;
    List<QuestUI> uis = new List<QuestUI>();
    void Awake()
    {
        List<QuestScript> list = Singleton<ScriptMgr>.Instance.questScript;

        for (int i = 0; i < list.Count; i++)
        {

            GameObject obj =
            SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/QuestBtn");
            obj.transform.SetParent(parent, false);

            QuestUI ui = obj.GetComponent<QuestUI>();
            ui.Init(i, list[i]);

            uis.Add(ui);


            // The loop index is cast to QuestType, so button i belongs to quest type i. Hidden
            // buttons are still kept in uis and still receive values.
            switch ((QuestType)i)
            {
                case QuestType.STAGE_10:
                    ui.gameObject.SetActive(false);
                    break;
            }
        }
    }
    void OnEnable()
    {
        List<Quest> list = Singleton<QuestMgr>.Instance.quests;
        int n = Singleton<ScriptMgr>.Instance.questScript.Count;

        for (int i = 0; i < n; i++)
        {
            uis[i].Set(list[i].value);
        }


    }
}
