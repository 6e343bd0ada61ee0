/*
 * Turns a reward video into extra result-screen coins. On iOS/Android the button is white and
 * usable only if a video is ready, and grey otherwise. Amazon builds destroy it. A click pauses
 * sound and plays the video. FinishedPlaying passes the shown coin count to DispDoubleCoinIcon and
 * then greys the button out.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubleCoinButton : MonoBehaviour {

	public UnityEngine.UI.Image button;
	bool availability;

	// Use this for initialization
	void Start(){
		// Readiness is checked only once, so an ad that loads later leaves the button grey.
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
			Destroy(this.gameObject);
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
		int coin = Manager.Instance.flyingAreaSetting().resultCoin;
		
		//課金対応
		if(UserData.IAP_DoubleCoin){
			coin *= 2;
		}
		
		GameObject coinObj = GameObject.Find ("GetCountText");
		// GetCountText must exist in the scene. Its text is parsed with int.Parse, so non-numeric
		// text throws.
		DispDoubleCoinIcon dispDoubleCoinIcon = coinObj.GetComponent<DispDoubleCoinIcon> ();
		
		//たすだけ
		dispDoubleCoinIcon.doubleCoin(int.Parse(coinObj.GetComponent<Text>().text));
		
		// Clearing availability makes a second click do nothing after one reward.
		availability = false;
		button.color = new Color(130/255f,130/255f,130/255f);
	}
}
