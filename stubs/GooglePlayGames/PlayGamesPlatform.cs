// Stand-in for Google Play Games (not the plugin itself): the platform signs in one local player
// whose id is the setting PLAYER_ID (default local-player); achievements and leaderboard scores
// are answered through their callbacks. The plugin types that the plugin files in the game name
// are declared here, empty.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		readonly LocalPlayer player = new LocalPlayer();

		public static PlayGamesPlatform Instance { get { return instance; } }

		/// <summary>Makes this the platform that UnityEngine.Social talks to.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser { get { return player; } }

		/// <summary>
		/// Only logs the report and passes the sign-in state to the callback; the real plugin sends
		/// the progress to Google Play Games and reports the service's outcome.
		/// </summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("[PlayGames] achievement " + achievementID + " " + progress + "%" + (player.authenticated ? "" : " (not signed in)"));
			if (callback != null) callback(player.authenticated);
		}

		/// <summary>
		/// As above, the score is only logged, not posted to a leaderboard.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("[PlayGames] leaderboard " + board + " score " + score + (player.authenticated ? "" : " (not signed in)"));
			if (callback != null) callback(player.authenticated);
		}

		class LocalPlayer : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string id { get { return authenticated ? PlayerId : "0"; } }
			public string userName { get { return authenticated ? PlayerId : ""; } }

			static string PlayerId
			{
				get
				{
					string v = Environment.GetEnvironmentVariable("PLAYER_ID");
					return string.IsNullOrEmpty(v) ? "local-player" : v;
				}
			}

			/// <summary>
			/// Signs in at once with no sign-in UI and always reports success, unlike the real
			/// plugin, whose sign-in can fail or be cancelled.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("[PlayGames] signed in as " + PlayerId);
				if (callback != null) callback(true);
			}
		}
	}

	public interface TokenClient { }
}

namespace GooglePlayGames.OurUtils { }

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes { Success = 0 }
	public enum ResponseStatus { Success = 1 }
	public struct PlayGamesClientConfiguration { }
	public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class GoogleApiClient { }
	public class Status { }
	public class PendingResult<R> where R : Result { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject : Com.Google.Android.Gms.Common.Api.Result
	{
		public Com.Google.Android.Gms.Common.Api.Status getStatus() { return new Com.Google.Android.Gms.Common.Api.Status(); }
	}
}
