using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Google Play Games sign-in. The player is signed in when this first wakes, and the signed-in id
/// is the player's id on the game's server.
/// </summary>
public class GSGSLoginMgr : SingletonMonoBehaviour<GSGSLoginMgr>
{
	void Awake()
	{
		DontDestroyOnLoad(this);
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("GPGS login " + (success ? "success" : "failed"));
		});
	}

	/// <summary>The signed-in player's id, or an empty string while no one is signed in.</summary>
	public string GetNameGPGS()
	{
		if (Social.localUser == null || !Social.localUser.authenticated)
			return string.Empty;
		return Social.localUser.id;
	}
}
