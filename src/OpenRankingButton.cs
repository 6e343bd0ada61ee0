/*
 * Opens the leaderboard UI when clicked.
 */
using UnityEngine;

public class OpenRankingButton : MonoBehaviour
{
	public void OnClick ()
	{
		RankingUtility.Instance.ShowLeaderboardUI();
	}
}
