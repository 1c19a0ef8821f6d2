using UnityEngine;
using BackEnd;

/// <summary>
/// Signs the player in to the server SDK with the Google Play Games id, so chat can join. A first
/// login signs up, and the nickname chosen in the game becomes the SDK nickname that chat shows.
/// </summary>
public class MyServerLogin : SingletonMonoBehaviour<MyServerLogin>
{
	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	public void Login()
	{
		Backend.Initialize(OnInitialized);
	}

	void OnInitialized()
	{
		string id = GSGSLoginMgr.Instance.GetNameGPGS();
		if (string.IsNullOrEmpty(id))
			return;

		BackendReturnObject bro = Backend.BMember.CustomLogin(id, id, string.Empty);
		if (!bro.IsSuccess())
		{
			bro = Backend.BMember.CustomSignUp(id, id, string.Empty);
		}
		Debug.Log("MyServerLogin: " + bro);
		if (!bro.IsSuccess())
			return;

		// GameOption holds the nickname even on a first start, when Main.DataInit has just wiped the
		// saved preferences (and "NICK" with them) before this login.
		string nick = GameOption.Instance.nick;
		if (!string.IsNullOrEmpty(nick))
		{
			Backend.BMember.CreateNickname(nick);
		}
	}
}
