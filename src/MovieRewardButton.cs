/*
 * Reward-video button. On iOS/Android it is usable only if a video is ready when Awake runs, and
 * Amazon builds deactivate it rather than destroy it. After the video, FinishedPlaying opens a
 * reward popup whose two amounts grow with the character's total training level.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovieRewardButton : MonoBehaviour {

	public UnityEngine.UI.Image button;
	bool availability;

	// Use this for initialization
	void Awake(){
		if(Manager.Instance.appType == Manager.AppType.iOS_Android){
			//リワード動画
			if(Manager.Instance.AdfurikunMovieRewardManager().adfriUtility.isPreparedMovieReward ()){
				button.color = Color.white;
				availability = true;
			}else{
				button.color = new Color(130/255f,130/255f,130/255f);
				availability = false;
			}
		}else if(Manager.Instance.appType == Manager.AppType.Amazon){
			//アマゾン配信用にこのボタンを取り除く
			this.gameObject.SetActive (false);
		}
	}
	
	public void OnClick()
	{
		if(availability){
			SoundManager.Instance.moveRewardTempStop();
		
			Manager.Instance.AdfurikunMovieRewardManager().playMovieReward(this.gameObject);
		}
	}
	
	public void FinishedPlaying(){
		// With a training sum of 10 the amounts are 580 and 620.
		Manager.Instance.stageManager().createRewardPopup (500 + UserData.loadTraingLvSum(Manager.Instance.nowSelectCharacterData.id) * 8,
		                                                   500 + UserData.loadTraingLvSum(Manager.Instance.nowSelectCharacterData.id) * 12);
	}
}
