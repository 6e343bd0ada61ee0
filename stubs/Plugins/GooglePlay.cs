// Stand-in of the Google Play services plug-in (sign-in, leaderboards, achievements) as the game's
// scripts call it: GooglePlayConnection, GooglePlayManager, GPLeaderBoard, GPScore, GPBoardTimeSpan,
// GPCollectionType, GooglePlayResult. Written from those callers. One local player; Connect signs that
// player in; each board keeps the best score submitted and the player's rank among its scores;
// achievements unlocked and reset are kept. Handlers and state live on the singletons, so they go with
// the engine's reset.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	Action playerConnected;
	bool connected;

	public static event Action ActionPlayerConnected
	{
		add { Instance.playerConnected += value; }
		remove { if (Live != null) Live.playerConnected -= value; }
	}

	// Whether the local player is signed in.
	public static bool IsConnected
	{
		get { return Live != null && Live.connected; }
	}

	public void Connect()
	{
		if (!connected)
		{
			connected = true;
			Debug.Log("GooglePlayConnection: signed in as " + GooglePlayManager.instance.player.name);
		}
		else
		{
			Debug.Log("GooglePlayConnection: already signed in");
		}
		if (playerConnected != null)
		{
			playerConnected();
		}
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public const string LocalPlayerId = "local";

	Action<GooglePlayResult> scoresListLoaded;
	Action<GooglePlayResult> achievementsLoaded;
	Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();
	GPPlayer localPlayer = new GPPlayer("Player");

	// What tests read.
	public List<string> UnlockedAchievementIds { get; private set; } = new List<string>();
	public List<string> ShownLeaderBoardIds { get; private set; } = new List<string>();

	public static event Action<GooglePlayResult> ActionScoresListLoaded
	{
		add { Instance.scoresListLoaded += value; }
		remove { if (Live != null) Live.scoresListLoaded -= value; }
	}

	public static event Action<GooglePlayResult> ActionAchievementsLoaded
	{
		add { Instance.achievementsLoaded += value; }
		remove { if (Live != null) Live.achievementsLoaded -= value; }
	}

	// Signed-in player and account; null until signed in.
	public GPPlayer player
	{
		get { return GooglePlayConnection.IsConnected ? localPlayer : null; }
	}

	public string currentAccount
	{
		get { return GooglePlayConnection.IsConnected ? "player@localhost" : null; }
	}

	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		GPLeaderBoard board;
		if (!boards.TryGetValue(leaderboardId, out board))
		{
			board = new GPLeaderBoard();
			boards[leaderboardId] = board;
		}
		return board;
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		GetLeaderBoard(leaderboardId).Submit(LocalPlayerId, score);
		Debug.Log("GooglePlayManager: score " + score + " submitted to " + leaderboardId + ", best " + GetLeaderBoard(leaderboardId).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).LongScore);
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		ShownLeaderBoardIds.Add(leaderboardId);
		Debug.Log("GooglePlayManager: leaderboard " + leaderboardId + " shown");
	}

	public void LoadAchievements()
	{
		Debug.Log("GooglePlayManager: achievements loaded (" + UnlockedAchievementIds.Count + " unlocked)");
		if (achievementsLoaded != null)
		{
			achievementsLoaded(new GooglePlayResult(true, "achievements loaded"));
		}
	}

	public void UnlockAchievementById(string achievementId)
	{
		if (!UnlockedAchievementIds.Contains(achievementId))
		{
			UnlockedAchievementIds.Add(achievementId);
		}
		Debug.Log("GooglePlayManager: achievement " + achievementId + " unlocked");
	}

	public void ResetAllAchievements()
	{
		UnlockedAchievementIds.Clear();
		Debug.Log("GooglePlayManager: all achievements reset");
	}
}

public class GPPlayer
{
	public string name;

	public GPPlayer(string name)
	{
		this.name = name;
	}
}

public enum GPBoardTimeSpan
{
	ALL_TIME
}

public enum GPCollectionType
{
	GLOBAL
}

public class GPLeaderBoard
{
	// best score per player
	Dictionary<string, long> best = new Dictionary<string, long>();

	internal void Submit(string playerId, long score)
	{
		long kept;
		if (!best.TryGetValue(playerId, out kept) || kept < score)
		{
			best[playerId] = score;
		}
	}

	// The signed-in player's best score with its rank (1 = highest), or null when there is none.
	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection)
	{
		long score;
		if (!best.TryGetValue(GooglePlayManager.LocalPlayerId, out score))
		{
			return null;
		}
		int rank = 1;
		foreach (long other in best.Values)
		{
			if (score < other)
			{
				rank++;
			}
		}
		return new GPScore(score, rank);
	}
}

public class GPScore
{
	public long LongScore { get; private set; }
	public int Rank { get; private set; }

	public GPScore(long score, int rank)
	{
		LongScore = score;
		Rank = rank;
	}
}

public class GooglePlayResult
{
	public bool isSuccess { get; private set; }
	public string message { get; private set; }

	public GooglePlayResult(bool success, string message)
	{
		isSuccess = success;
		this.message = message;
	}
}
