using UnityEngine;
using UnityEngine.SocialPlatforms;

public class RankingUtility : MonoBehaviour {

	protected static RankingUtility instance;
	public static RankingUtility Instance {
		get {
			if (instance == null) {
				instance = (RankingUtility)FindObjectOfType (typeof(RankingUtility));
			}
			
			return instance;
		}
	}

	public GPScore currentPlayerScore;
	GPLeaderBoard loadedLeaderBoard;

	bool ScoresLoaded;

	public int rankNo = -1;

	public bool loginSocial = true;

	// Use this for initialization
	void Start () {	

		Auth();
	}

	public void Auth(){

		rankNo = -1;
		
		GooglePlayManager.ActionScoresListLoaded -= ActionScoreRequestReceived;
		GooglePlayManager.ActionScoresListLoaded += ActionScoreRequestReceived;

		Debug.Log("★Auth");
		loadedLeaderBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(getLeaderboardId()); // リーダーボード情報を取得
		if (loadedLeaderBoard == null) {  // リーダーボード情報が設定されていない場合
			Debug.Log("★No Leaderboard found");
			return;
		}
		Debug.Log("★aaa");

		// プレイヤーのスコア情報を取得
		currentPlayerScore = loadedLeaderBoard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
		
		if (currentPlayerScore != null) {// スコア情報が存在していた場合

			Debug.Log("★Not null");

			rankNo = currentPlayerScore.Rank;
		}else{
			Debug.Log("★null");
		}

	}

	void OnDestroy () {
		GooglePlayManager.ActionScoresListLoaded -= ActionScoreRequestReceived;
	}

	void ActionScoreRequestReceived (GooglePlayResult result) {
		Debug.Log("★List");

		// 配列のスコア情報の値を受け取るイベントを削除
		GooglePlayManager.ActionScoresListLoaded -= ActionScoreRequestReceived;

		// リーダーボード情報を取得
		loadedLeaderBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(getLeaderboardId());
		if (loadedLeaderBoard == null) {  // リーダーボード情報が設定されていない場合
			Debug.Log ("No Leaderboard found");
			return;
		}

		// プレイヤーのスコア情報を取得
		currentPlayerScore = loadedLeaderBoard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);

		if (currentPlayerScore != null) {// スコア情報が存在していた場合
			
			Debug.Log("★Not null");

			rankNo = currentPlayerScore.Rank;

		}else{

			Debug.Log("★null");
		}
	}

	private void PrintScores() {
		// リーダーボード情報の取得
		Debug.Log("★score");
		GPBoardTimeSpan span = GPBoardTimeSpan.ALL_TIME;
		GPCollectionType collectiong = GPCollectionType.GLOBAL;
		currentPlayerScore = loadedLeaderBoard.GetCurrentPlayerScore(span, collectiong);

		Debug.Log("★currentPlayerScore.Rank" + currentPlayerScore.Rank);
		rankNo = currentPlayerScore.Rank;
	}

	string getLeaderboardId(){
		//リーダーボードのIDを返す
		#if UNITY_ANDROID
		return "YOUR_LEADERBOARD_ID";
		#else
		return "YOUR_LEADERBOARD_ID";
		#endif
	}

	/// <summary>
	/// スコアの値を取得します。
	/// </summary>
    void ProcessAuthentication (bool success) {
        if (success) {
			// リーダーボード情報を取得
            ILeaderboard leaderboard = Social.CreateLeaderboard();
            
			leaderboard.id = getLeaderboardId();
            
            leaderboard.LoadScores ((bool result) => {
				long value = leaderboard.localUserScore.value;
                int saveDistance = (int)UserData.loadCharacterUserData(Manager.Instance.nowSelectCharacterData.id).best_distance;

                if (value < saveDistance) {
                    ReportScore (saveDistance, leaderboard.id);
                }

                rankNo = leaderboard.localUserScore.rank;
                if(rankNo < 0){
                    rankNo = -1;
                }
            });
        }
    }

	/// <summary>
	/// 標準のリーダーボードGUIを表示します。
	/// </summary>

    public void ShowLeaderboardUI() {

		SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(getLeaderboardId());
    }

	/// <summary>
	/// 取得したスコアをリーダーボードに報告します。
	/// </summary>
	/// <param name="score">Score.</param>
    public void ReportScore (long score,string leaderboardID) {
        Debug.Log("スコア " + score + " を次の Leaderboard に報告します。" + leaderboardID);
        SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardID, score);
    }

}
