/*
 * Wraps the Adfurikun reward-video utility. Start registers this object as the receiver and
 * initializes the utility. playMovieReward remembers which object to notify and starts a video.
 * MovieRewardCallback then receives status updates from the native side. Only the CLOSE status
 * acts on them, sending FinishedPlaying to the remembered object and calling the sound manager;
 * the other statuses are only logged.
 */
using UnityEngine;
using System.Collections;

public class AdfurikunMovieRewardManager : MonoBehaviour {

	protected static AdfurikunMovieRewardManager instance;

	public static AdfurikunMovieRewardManager Instance {
		get {
			if (instance == null) {
				instance = (AdfurikunMovieRewardManager)FindObjectOfType (typeof(AdfurikunMovieRewardManager));

				if (instance == null) {
					Debug.LogError ("AdfurikunMovieRewardManager Instance Error");
				}
			}
			
			return instance;
		}
	}

	public AdfurikunMovieRewardUtility adfriUtility;
	public AdfurikunMovieRewardUtility.ADF_MovieStatus state;

	/// <summary>
	/// コールバックメッセージを送るオブジェクト
	/// </summary>
	public GameObject callBackObject;
	
	void Start () {
		
	
		// Set srcObject
		adfriUtility.setMovieRewardSrcObject(this.gameObject);
		
		// initialize
		adfriUtility.initializeMovieReward();

		Debug.Log("■■init");
	}

	
	public void playMovieReward(GameObject callBackObject){

		// Stored before playing so the later CLOSE callback knows where to send FinishedPlaying;
		// each call replaces the previous object.
		this.callBackObject = callBackObject;

		adfriUtility.playMovieReward();
	}
	

	// Callback called by native side
	private void MovieRewardCallback(System.Collections.ArrayList vars) {
		
		// result is converted to int type.
		int result = (int)vars[0];
		// adnetwork_key is converted to string type.
		string adnetwork_key = (string)vars[1]; // adnetwork key
		string movie_name = (string)vars[2];
		
		Debug.Log("■■スタート");

		// state keeps the last status received, readable from outside through this public field.
		state = (AdfurikunMovieRewardUtility.ADF_MovieStatus)result;
		switch (state) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NOT_PREPARED:
			Debug.Log(""+adnetwork_key+":準備が未完了");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARED:
			Debug.Log(""+adnetwork_key+":準備完了");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAYING:
			Debug.Log(""+adnetwork_key+":再生開始("+movie_name+")");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISHED:
			Debug.Log(""+adnetwork_key+":再生完了");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FAILED:
			Debug.Log(""+adnetwork_key+":再生失敗");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
			Debug.Log(""+adnetwork_key+":動画を閉じた");
			// callBackObject must be set, by playMovieReward or in the Inspector, before a CLOSE
			// arrives.
			callBackObject.SendMessage("FinishedPlaying");
			SoundManager.Instance.moveRewardTempPlay();
			break;

		default:
			break;
		}
	}

}
