/*
 * Keeps one Quest per quest script, indexed in script order and accessed by casting QuestType to
 * an index. Init must run before any other member. Save sends every value to the backend table
 * "Quest". Load copies server values into PlayerPrefs, where Quest objects read them when Init
 * constructs them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public partial class QuestMgr : Singleton<QuestMgr>
{
    public List<Quest> quests = new List<Quest>();


    public bool Save()
    {
        string tableName = "Quest";
        BackEnd.Param param = new BackEnd.Param();
        // Loops over the quest script count, so quests must already hold at least that many
        // entries, built by Init.
        for (int n = Singleton<ScriptMgr>.Instance.questScript.Count, i = 0; i < n; i++)
        {
            Quest quest = quests[i];
            param.Add("QUEST_VALUE" + quest.id, quest.value);
        }

        return SingletonMonoBehaviour<GameDataSave>.Instance.Save(tableName, param);
    }
    public void Load(LitJson.JsonData data)
    {
        for (int n = Singleton<ScriptMgr>.Instance.questScript.Count, i = 0; i < n; i++)
        {
            Quest quest = quests[i];
            // Each field is read as data[key]["N"], converted to a string and parsed with
            // int.Parse, which throws on a missing or non-numeric value.
            int value =
           int.Parse(data["QUEST_VALUE" + quest.id]["N"].ToString());
            // Only PlayerPrefs is updated here. In-memory Quest values change after Init rebuilds
            // them.
            PlayerPrefs.SetInt("QUEST_VALUE" + quest.id, value);
        }
        PlayerPrefs.Save();

    }
    public void Init(bool isLoading = true)
    {
        quests.Clear();
        List<QuestScript> list = Singleton<ScriptMgr>.Instance.questScript;
        for(int i = 0;i < list.Count; i ++)
        {
            quests.Add(new Quest(list[i].index));
        }
        // Passing false rebuilds quests without telling Main that loading finished.
        if(isLoading)
             SingletonMonoBehaviour<Main>.Instance.Loaded();
    }

    public void Subtract(QuestType type, int v)
    {
        // The QuestType value doubles as the list index, so the enum order must match the quest
        // script order.
        quests[(int)type].Subtract(v);
    }
    public void Add(QuestType type, int count = 1)
    {
        quests[(int)type].Add(count);
    }

    public int GetValue(QuestType type)
    {
        return quests[(int)type].value;
    }
}
