/*
 * Demonstration component whose methods drive the Casual.GameCenter services. It initializes the
 * service at Start, pushes newly released achievements to it and can reset them. It also keeps a
 * test score in PlayerPrefs that can be raised by one and submitted to the leaderboard.
 */
using UnityEngine;
using Casual.GameCenter;

public class Sample : MonoBehaviour
{
	

	private const string SCORE_SAVE_KEY = "score_data";
	
	private static Sample instance;
	public static Sample Instance {
		get {
			if (instance == null) {
				instance = (Sample)FindObjectOfType (typeof(Sample));
			}
			
			return instance;
		}
	}

	// Use this for initialization
	void Start ()
	{
		GameCenterServiceManager.Instance.Init ();
	}
	
	public void OnAchieveReleaseToGameCenter()
	{
		foreach (AbstractAchievementManager.AbstractAchievementData releaseAchievement in AchievementManager.Instance.GetNewReleaseAchievementList()) {
			// The cast assumes each entry is an AchievementData as built by GetAchievementDatas;
			// any other subtype would throw InvalidCastException.
			AchievementManager.AchievementData achievementData = (AchievementManager.AchievementData)releaseAchievement;
			Debug.Log ("AchieveRelease:no=[" + achievementData.no + "], title=[" + achievementData.title + "]");
			AchievementManager.Instance.Add (releaseAchievement);
		}

	}

	public void OnAchieveReset()
	{
		Debug.Log ("AchievementReset!");
		AchievementManager.Instance.ResetAchievements();
	}

	public void OnAddScore()
	{
		// A missing key reads as 0, so the first press saves 1.
		int scoreNow = PlayerPrefs.GetInt (SCORE_SAVE_KEY, 0);
		scoreNow++;
		SaveScore (scoreNow);
		Debug.Log ("AddScore:scoreNow=[" + scoreNow + "]");
	}

	public void OnSubmitScore()
	{
		int saveScore = PlayerPrefs.GetInt (SCORE_SAVE_KEY, 0);
		Debug.Log ("SubmitScore:score=[" + saveScore + "]");
		// The second argument is 0 for every submission made here.
		LeaderboardManager.Instance.SubmitScore (saveScore , 0);
	}

	public void ShowLeaderboard(){
		Debug.Log ("ShowLeaderboard");
		LeaderboardManager.Instance.ShowLeaderboard ();
	}
	
	public void SaveScore(int score)
	{
		PlayerPrefs.SetInt (SCORE_SAVE_KEY, score);
	}
	
	public int LoadScore ()	{
		return PlayerPrefs.GetInt (SCORE_SAVE_KEY, 0);
	}

}
