using BackEnd;
using LitJson;
using UnityEngine;

/// <summary>
/// Keeps the level, quest and inventory records in the player's private tables on the BackEnd
/// server ("Lv", "Quest", "Inven"), one row each: they are copied back at start, so a new install
/// gets them again, and written when the game closes.
/// </summary>
public class GameDataSave : SingletonMonoBehaviour<GameDataSave>
{
	bool isLoaded;

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	/// <summary>Only after the start-up load, so a game closed before it never writes empty records.</summary>
	void OnApplicationQuit()
	{
		if (!isLoaded)
			return;

		Singleton<LvMgr>.Instance.Save();
		Singleton<QuestMgr>.Instance.Save();
		SingletonMonoBehaviour<InvenMgr>.Instance.Save();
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
		// The private tables need the player signed in to the server SDK.
		SingletonMonoBehaviour<MyServerLogin>.Instance.Login();
		bool found = false;

		JsonData row = GetRow("Lv");
		if (row != null)
		{
			Singleton<LvMgr>.Instance.Load(row);
			found = true;
		}

		row = GetRow("Quest");
		if (row != null)
		{
			Singleton<QuestMgr>.Instance.Load(row);
			found = true;
		}

		row = GetRow("Inven");
		if (row != null)
		{
			SingletonMonoBehaviour<InvenMgr>.Instance.Load(row);
			found = true;
		}

		if (found)
			SingletonMonoBehaviour<Main>.Instance.OptionInit(false);
		isLoaded = true;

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
