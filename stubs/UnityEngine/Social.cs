// Stand-in of the Unity engine: UnityEngine.SocialPlatforms as the scripts use it (a local leaderboard
// with no scores: no platform is signed in here) and the UnityEngine.SceneManagement namespace.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		long value { get; }
		int rank { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore localUserScore { get; }
		void LoadScores(Action<bool> callback);
	}

	public static class Social
	{
		public static ILeaderboard CreateLeaderboard()
		{
			return new LocalLeaderboard();
		}

		class LocalScore : IScore
		{
			public long value { get { return 0; } }
			public int rank { get { return 0; } }
		}

		class LocalLeaderboard : ILeaderboard
		{
			public string id { get; set; }
			public IScore localUserScore { get; private set; }

			public void LoadScores(Action<bool> callback)
			{
				localUserScore = new LocalScore();
				callback(false);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}
