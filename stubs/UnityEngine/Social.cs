// Stand-in for the sign-in and leaderboard service (UnityEngine.Social with
// UnityEngine.SocialPlatforms, and the GooglePlayGames plugin that activates it): nobody is
// signed in; scores, progress and the service's own UI calls are printed as host events.
using System;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class NobodySignedIn : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { Host.Event("[social] not signed in"); callback(false); }
			public bool authenticated { get { return false; } }
			public string userName { get { return ""; } }
		}

		public static ILocalUser localUser = new NobodySignedIn();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Host.Event("[social] score " + score + " to " + board);
			callback(false);
		}

		public static void ReportProgress(string id, double progress, Action<bool> callback)
		{
			Host.Event("[social] progress " + id + " " + progress.ToString(CultureInfo.InvariantCulture));
			callback(false);
		}

		public static void ShowAchievementsUI() { Host.Event("[social] achievements UI"); }
		public static void ShowLeaderboardUI() { Host.Event("[social] leaderboard UI"); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Activate() { return new PlayGamesPlatform(); }
	}
}
