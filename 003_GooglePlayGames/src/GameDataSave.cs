using BackEnd;
using LitJson;
using UnityEngine;

/// <summary>
/// Keeps the level, quest and inventory records in the player's private tables on the BackEnd
/// server ("Lv", "Quest", "Inven"), one row each, and copies them back at start.
/// </summary>
public class GameDataSave : SingletonMonoBehaviour<GameDataSave>
{
	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	/// <summary>Writes the table's row: updates the row already there, or inserts the first one.</summary>
	public bool Save(string table, Param param)
	{
		BackendReturnObject bro = Backend.GameInfo.GetPrivateContents(table);
		if (!bro.IsSuccess())
			return false;

		JsonData rows = bro.GetReturnValuetoJSON()["rows"];
		if (rows.Count > 0)
			bro = Backend.GameInfo.Update(table, rows[0]["inDate"]["S"].ToString(), param);
		else
			bro = Backend.GameInfo.Insert(table, param);

		return bro.IsSuccess();
	}

	/// <summary>
	/// Called by Main after the managers' first Init: each saved row is copied into PlayerPrefs by
	/// its manager's Load, the managers read them back (OptionInit(false)), and the last of Main's
	/// loading steps is counted.
	/// </summary>
	public void Load()
	{
		bool isLoaded = false;

		JsonData row = GetRow("Lv");
		if (row != null)
		{
			Singleton<LvMgr>.Instance.Load(row);
			isLoaded = true;
		}

		row = GetRow("Quest");
		if (row != null)
		{
			Singleton<QuestMgr>.Instance.Load(row);
			isLoaded = true;
		}

		row = GetRow("Inven");
		if (row != null)
		{
			SingletonMonoBehaviour<InvenMgr>.Instance.Load(row);
			isLoaded = true;
		}

		if (isLoaded)
			SingletonMonoBehaviour<Main>.Instance.OptionInit(false);

		SingletonMonoBehaviour<Main>.Instance.Loaded();
	}

	JsonData GetRow(string table)
	{
		BackendReturnObject bro = Backend.GameInfo.GetPrivateContents(table);
		if (!bro.IsSuccess())
			return null;

		JsonData rows = bro.GetReturnValuetoJSON()["rows"];
		return rows.Count > 0 ? rows[0] : null;
	}
}
