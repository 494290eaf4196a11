// Stands in for the Google Play Games plugin (and Unity's Social API it plugs into): a local player, reports kept and printed.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public bool authenticated { get; private set; }
		public string userName { get { return authenticated ? "Local Player" : string.Empty; } }
		public int sessions;
		// What was reported: achievement id -> progress, leaderboard id -> best score.
		public Dictionary<string, double> achievements = new Dictionary<string, double>();
		public Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }

		/// <summary>
		/// Signs in at once and always reports success in this stub; the real plugin runs a sign-in
		/// flow that can fail and call back false.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			if (!authenticated)
				sessions++;
			authenticated = true;
			Console.WriteLine("[gpg] signed in: " + userName);
			callback(true);
		}

		public void SignOut()
		{
			authenticated = false;
			Console.WriteLine("[gpg] signed out");
		}

		bool Check(string what, Action<bool> callback)
		{
			if (authenticated)
				return true;
			Console.WriteLine("[gpg] " + what + ": not signed in");
			callback?.Invoke(false);
			return false;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!Check("achievement " + achievementID, callback))
				return;
			double old;
			achievements[achievementID] = achievements.TryGetValue(achievementID, out old) ? Math.Max(old, progress) : progress;
			Console.WriteLine("[gpg] achievement " + achievementID + " " + progress);
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!Check("score " + board, callback))
				return;
			long old;
			scores[board] = scores.TryGetValue(board, out old) ? Math.Max(old, score) : score;
			Console.WriteLine("[gpg] score " + board + " " + score);
			callback?.Invoke(true);
		}

		/// <summary>
		/// Prints the kept progress here instead of opening the platform's achievements screen.
		/// </summary>
		public void ShowAchievementsUI()
		{
			if (!Check("achievements UI", null))
				return;
			Console.WriteLine("[gpg] achievements:");
			foreach (var pair in achievements)
				Console.WriteLine("[gpg]   " + pair.Key + " " + pair.Value + "%");
		}

		public void GetPlayerStats(Action<CommonStatusCodes, PlayerStats> callback)
		{
			if (!authenticated)
			{
				callback(CommonStatusCodes.SignInRequired, new PlayerStats());
				return;
			}
			callback(CommonStatusCodes.Success, new PlayerStats { NumberOfSessions = sessions });
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Only two of the plugin's status codes exist in this stub.
	/// </summary>
	public enum CommonStatusCodes { Success = 0, SignInRequired = 4 }

	/// <summary>
	/// Holds only the session count; the plugin's PlayerStats carries more fields.
	/// </summary>
	public class PlayerStats
	{
		public int NumberOfSessions;
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class GoogleApiClient { }
	public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject { }
}
