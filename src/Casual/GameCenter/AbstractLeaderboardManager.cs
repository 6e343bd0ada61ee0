/*
 * Sends scores to Google Play leaderboards and opens the first board, doing nothing while the
 * player is not signed in. A subclass supplies saved scores, and Update submits them once, on the
 * first frame the player is signed in, with score i going to leaderboardIds[i].
 */
using UnityEngine;

namespace Casual.GameCenter
{
	public abstract class AbstractLeaderboardManager : MonoBehaviour
	{
		//リーダーボードのID（0番目が標準）
		public string[] leaderboardIds;

		protected abstract int[] LoadScore();

		bool loadScoreSubmitted = false;

		/// <summary>
		/// ログインしたら保存済みのスコアを各リーダーボードに一度だけ送信する
		/// </summary>
		protected virtual void Update()
		{
			if(loadScoreSubmitted || !GameCenterServiceManager.Instance.IsConnect()) return;
			loadScoreSubmitted = true;

			int[] scores = LoadScore();
			// Surplus scores or ids are skipped: 3 scores and 2 ids submit only to boards 0 and 1.
			for (int i = 0; i < scores.Length && i < leaderboardIds.Length; i++)
			{
				SubmitScore(scores[i], i);
			}
		}

		public void SubmitScore(int score)
		{
			SubmitScore(score, 0);
		}

		public void SubmitScore(int score, int board)
		{
			if(!GameCenterServiceManager.Instance.CanRequest) return;
			SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardIds[board], score);
		}

		public void ShowLeaderboard()
		{
			if(!GameCenterServiceManager.Instance.CanRequest) return;
			SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(leaderboardIds[0]);
		}
	}
}
