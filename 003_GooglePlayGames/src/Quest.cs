/*
 * A quest counter keyed by id and stored in PlayerPrefs under "QUEST_VALUE" plus the id. It starts
 * from the stored value, which is 0 when none exists, and is written and saved on every change.
 */
using UnityEngine;

[System.Serializable]
public partial class Quest
{
    public int id;
    public int value;

    public Quest(int _id)
    {
        id = _id;
        value = PlayerPrefs.GetInt("QUEST_VALUE" + id);
    }

    public void Add(int add)
    {
        value += add;
        // Saving on every change keeps the stored value equal to the in-memory value.
        PlayerPrefs.SetInt("QUEST_VALUE" + id, value);
        PlayerPrefs.Save();
    }

    public void Subtract(int v)
    {
        value -= v;
        PlayerPrefs.SetInt("QUEST_VALUE" + id, value);
        PlayerPrefs.Save();
    }
}
