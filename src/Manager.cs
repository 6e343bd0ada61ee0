using UnityEngine;
using System;

public class Manager : MonoBehaviour {

	protected static Manager instance;
	public static Manager Instance {
		get {
			if (instance == null) {
				instance = (Manager)FindObjectOfType (typeof(Manager));

				if (instance == null) {
					Debug.LogError ("Manager Instance Error");
				}
			}
			
			return instance;
		}
	}

	public enum AppType {
		iOS_Android,
		Amazon
	}
	public enum Mode {
		TestMode,
		ProductionMode
	}

	public Manager.AppType appType;
	public Manager.Mode appMode;

	public Texture2D shareImage;
	public string shareValue = "羽ばたけ！ぼっちイカロスで遊んでんぞ";
	public string shareResultValue1 = "羽ばたけ！ぼっちイカロスで";
	public string shareResultValue2 = "m飛んだよ〜！";

	public string storeUrliOS;
	public string storeUrlAndroid;
	public string supportUrl;
	public CharacterData nowSelectCharacterData;

	private SoundManager priSoundManager;
	private StageManager priStageManager;
	private FlyingAreaSetting priFlyingAreaSetting;
	private CharacterDataSetting priCharacterDataSetting;
	private MapCreater priMapCreater;
	private AdfurikunMovieRewardManager priAdfurikunMovieRewardManager;

	public GameObject StageContainer;
	public GameObject UiContainer;
	public GameObject PopupContainer;

	public MenuData[] menuDatas;
	public GameObject[] mapChips;
	public GameObject[] gimicDatas;
	public BiomeSetting[] biomeSettings;

	[HideInInspector]//ボス出現フラグ
	public bool bossSpownedFlg;
	public int bossSwownLimit;

    public SoundManager soundManager(){
		if(priSoundManager == null){
        	priSoundManager = transform.GetComponent<SoundManager>();
		}

		return priSoundManager;
    }

	public StageManager stageManager(){
		return StageManager.Instance;
	}

	public FlyingAreaSetting flyingAreaSetting(){

		return priFlyingAreaSetting;
	}

	public void resetFlyingAreaSetting(FlyingAreaSetting flyingAreaSetting){
		priFlyingAreaSetting = flyingAreaSetting;
		Debug.Log("reset!!!");
	}

	public CharacterDataSetting CharacterDataSetting(){

		if(priCharacterDataSetting == null){
        	priCharacterDataSetting = transform.GetComponent<CharacterDataSetting>();
		}

		return priCharacterDataSetting;
	}

	public MapCreater mapCreater(){
		if(priMapCreater == null){
        	priMapCreater = transform.GetComponent<MapCreater>();
		}

		return priMapCreater;
	}

	public AdfurikunMovieRewardManager AdfurikunMovieRewardManager(){

		if(priAdfurikunMovieRewardManager == null){
        	priAdfurikunMovieRewardManager = transform.GetComponent<AdfurikunMovieRewardManager>();
		}

		return priAdfurikunMovieRewardManager;
	}

	// Use this for initialization
	void Start () {

		if (UserData.initSetting == false) {
			UserData.SEvolume = 0.8f;
			UserData.BGMvolume = 0.8f;
			UserData.unlockBiomeId = 0;
			UserData.initSetting = true;

			UserData.selectCharNo = 1;
			UserData.mailNo = 1;
		}
		AchievementManager.Instance.LoadAchievementsData();
	}

	float timeleft ;
	float gcLoginTimer = 3;

	bool gcLoginDoOnes = false;

	void Update(){

		timeleft -= Time.deltaTime;
		gcLoginTimer -= Time.deltaTime;

		if( timeleft <= 0.0 ){

			timeleft = 1.0f;

			if(UserData.shareIncentive == Consts.ShareIncentiveStatus.Get){
				GameObject popup = Instance.stageManager().createPopup("incentiveTriger");
				popup.GetComponent<IncentiveTrigerButton>().coin = UnityEngine.Random.Range(100,300);
				UserData.shareIncentive = Consts.ShareIncentiveStatus.NotReady;
			}else if(UserData.shareIncentive == Consts.ShareIncentiveStatus.NotReady
					 && Tools.Instance.createDateTimeFormat(UserData.loadShareTime()) < System.DateTime.Now){
				UserData.shareIncentive = Consts.ShareIncentiveStatus.Ready;
			}
			
		}


		if(gcLoginTimer < 0 && !gcLoginDoOnes){

			Casual.GameCenter.GameCenterServiceManager.Instance.Init();
		
			#if UNITY_ANDROID
			
			GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		
			
			SA_Singleton<GooglePlayConnection>.Instance.Connect();
			
			#endif

			gcLoginDoOnes = true;
		}
		
	}
	
	
	void OnPlayerConnected() {
		Debug.Log ("Player Connected");
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		AchievementManager.Instance.GameServiceLoad();
		
		Debug.Log( SA_Singleton<GooglePlayManager>.Instance.player.name + "(" + SA_Singleton<GooglePlayManager>.Instance.currentAccount + ")");
		
	}

	private void OnApplicationPause(bool paused){

		if(!paused){
			//ローカル通知
			SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
		}else{
			//ローカル通知
			DateTime lastTrainingTime = getLastTrainingTime();

			if(lastTrainingTime != System.DateTime.MinValue && System.DateTime.Now < lastTrainingTime){
				TimeSpan ts = lastTrainingTime - System.DateTime.Now;
				int LocalNotificationID = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("トレーニングが終わったよ","さっきよりも飛べるらしい", (int)ts.TotalSeconds);
			}
			
		}
	}

	private DateTime getLastTrainingTime(){

		string strQueue = UserData.loadTrainingQueue(Instance.nowSelectCharacterData.id);
		
		if (strQueue == string.Empty) {
			return DateTime.MinValue;
		}

		string[] strList = strQueue.Split (',');

		int lastQueue = int.Parse(strList [strList.Length - 1]);

		string timeValue = UserData.loadTrainingTime(Instance.nowSelectCharacterData.id, lastQueue);

		return Tools.Instance.createDateTimeFormat(timeValue);
	}

}

[System.Serializable]
public class MenuData
{
	public int menuId;
	public string iconImage;
	public string title;
	public string description;
	public int coin;
	public int time;
	public int maxLevel = 20;
}
