using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FlyingAreaSetting : MonoBehaviour {
	public enum Wether{
		Sunny,
		LittleCloudy,
		HighCloudy,
		Rainy,
		ThunderRainy
	}

	public enum DayTime{
		Morning,
		Afternoon,
		Sunset,
		Night
	}

	public enum CharacterStatus{
		Stop,
		Run,
		Jump,
		TouchFumikiridai,
		HighJump,
		Clush,
		Tobikoe,
		Fly,
		Sukekiyo
	}

	public enum CharacterMode{
		Nomal,
		Clow,
		Heli
	}

	public CharacterStatus characterStatus;

	public CharacterMode nowCharacterMode;

	public DayTime dayTime = DayTime.Afternoon;

	public Wether wether;

	public float nowCandle;

	public float maxCandle;

	public bool resultFlg;

	public GameObject characterBody;

	public bool kakkuReady;

	public float resultDistance;

	public float resultHeight;

	public int resultCoin;

	public int resultStar;

	public int starBonus;

	[HideInInspector]
	public float restartTimer = 2.0f;

	public bool doJump;

	public float fumikiriPositionLv0;
	public float fumikiriPositionLv1;
	public float fumikiriPositionLv2;
	public float fumikiriPositionLv3;

	public float bestDistance;
	public float bestHeight;

	public bool niceLandingFlg;
	public bool newRecoardDistance;
	public bool newRecoardHeight;

	public bool gimicActive = true;

	public List<Vector3> gimicList = new List<Vector3>();

	public SkyColorChange skyColor;

	public bool nowReady;

	public bool nowDispResult;

	public Rigidbody charRigidbody;

	public CharacterStatusController charStatusController;

	public GameObject sky;

	public bool comboStarFlg;

	public MapCreater mapCreater;

	public bossSpownSettingTable.Row spownBossData;

	[HideInInspector]
	public int unlockStageNo;

	//太陽
	public TaiyouController taiyouController;

	public float characterChangeTime;
	public float maxCharacterChangeTime;

	[HideInInspector]
	public GameObject bossInfoPopup;

	[HideInInspector]
	public Transform touchDispTransform;

	public GameObject jumpButton;

	public float flyTouchLimit;

	bool doOnesPickUpCar;

	public int shotCount;
	public float headItemCount;

	public bool nowTouchBlockFlg;
	bool doOnesSunabokoriOff;

	public void doResult(){
		resultFlg = true;
	}

	public void resetFlyTouchLimit(){
		flyTouchLimit = 0.1f;
	}

	void Start()
	{
		//プレイヤー生成
		var charPosObj = transform.Find ("Character").gameObject;

		//キャラ初期化
		if(Manager.Instance.nowSelectCharacterData.id != 0){
			//選択キャラ読み込み
			var charObj = Tools.Instance.createObject ("Character/" + Manager.Instance.nowSelectCharacterData.id, charPosObj.transform);
			EquipmentDispController.equipment (charObj);
			charStatusController = charObj.GetComponent<CharacterStatusController> ();
		}else{
			testDataLoad ();
		}

		charPosObj.transform.localPosition = new Vector3(charPosObj.transform.localPosition.x - Manager.Instance.nowSelectCharacterData.stamina * 2.0f , charPosObj.transform.localPosition.y , charPosObj.transform.localPosition.z);

		GameObject billObj = GameObject.Find ("billboard_mesh");
		billObj.transform.position = Tools.Instance.getVector (charPosObj.transform.position.x, billObj.transform.position.y, billObj.transform.position.z);

		nowCandle = Manager.Instance.nowSelectCharacterData.candle;
		maxCandle = Manager.Instance.nowSelectCharacterData.candle;
		bestDistance = Manager.Instance.nowSelectCharacterData.best_distance;
		bestHeight = Manager.Instance.nowSelectCharacterData.best_height;


		//ビーム用オブジェクトを探しておく
		touchDispTransform = GameObject.Find("DispTouch").transform;

		mapCreater.executeMapCreate ();

		//ボス出現
		if (spownBossData != null) {
			bossInfoPopup = Manager.Instance.stageManager ().createPopup ("bossInfo", true);
			bossInfoPopup.transform.Find ("images/BossImage").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("FlyingAreaObj/bossImage/" + spownBossData.boss_id);

			//はじめてのボス
			if (!Manager.Instance.bossSpownedFlg) {
				Manager.Instance.soundManager ().StopBGM ();
				Manager.Instance.soundManager ().PlayBGM ("boss");
				GameObject bossSpown = Manager.Instance.stageManager ().createPopup ("bossSpown", false);
				bossSpown.transform.Find ("bg/BossName").GetComponent<Text> ().text = spownBossData.boss_name;
				bossSpown.transform.Find ("bg/Comment").GetComponent<Text> ().text = spownBossData.description;
				bossSpown.transform.Find ("bg/BossImage").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("FlyingAreaObj/bossImage/" + spownBossData.boss_id);
				Manager.Instance.bossSpownedFlg = true;
			}

			UserData.countUpMailNo (10);
		}

		shotCount  	 = getShotCount ();
		headItemCount = getHeadItemCount ();

		nowReady = true;
	}

	public void createWether(){

		System.DateTime dt = System.DateTime.Now;

		int minute = dt.Minute;

		if( ((0 <= minute) && (minute < 5))|| ((30 <= minute) && (minute < 35)) ){
			dayTime = DayTime.Morning;
		}else if( ((5 <= minute) && (minute < 15))|| ((35 <= minute) && (minute < 45)) ){
			dayTime = DayTime.Afternoon;
		}else if( ((15 <= minute) && (minute < 20))|| ((45 <= minute) && (minute < 50)) ){
			dayTime = DayTime.Sunset;
		}else if( ((20 <= minute) && (minute < 30))|| ((50 <= minute) && (minute < 60)) ){
			dayTime = DayTime.Night;
		}

		int ramdomValue = Random.Range (0, 100);

		if (ramdomValue <= 50) {
			//0：上がる
			//1：下がる
			if (UserData.lastWetherUpDown == 0) {
				UserData.lastWether++;
				if (4 <= UserData.lastWether) {
					UserData.lastWether = 4;
				}
				UserData.lastWetherUpDown= 0;
			} else {
				UserData.lastWether--;
				if (UserData.lastWether <= 0) {
					UserData.lastWether = 0;
				}
				UserData.lastWetherUpDown = 1;
			}
		}else{
			//0：上がる
			//1：下がる
			if (UserData.lastWetherUpDown == 0) {
				UserData.lastWether--;
				if (UserData.lastWether <= 0) {
					UserData.lastWether = 0;
				}
				UserData.lastWetherUpDown = 1;
			} else {
				UserData.lastWether++;
				if (4 <= UserData.lastWether) {
					UserData.lastWether = 4;
				}
				UserData.lastWetherUpDown = 0;
			}

		}

		Debug.Log ("時間" + dayTime + " 天候" + ((Wether)UserData.lastWether).ToString () + " 調子" + UserData.lastWetherUpDown);

	}

	// Update is called once per frame
	void Update()
	{
		flyTouchLimit -= Time.deltaTime;

		if (characterBody == null) {
			characterBody = GameObject.Find ("body");
			charRigidbody = characterBody.transform.parent.GetComponent<Rigidbody> ();
		}


		if (Manager.Instance.flyingAreaSetting ().characterStatus != CharacterStatus.Clush && bgmTimerFlg) {
			bgmTimer -= Time.deltaTime;
			if (bgmTimer < 0.0f) {
				Manager.Instance.soundManager().PlayBGM (timerBgmName);
				bgmTimerFlg = false;
				bgmTimer = 0.0f;
			}
		}

		if (0.0f < slowMotionTimer) {
			slowMotionTimer -= Time.deltaTime;
			if (slowMotionTimer < 0.0f) {
				Time.timeScale = 1.0f;
			}
		}

		if (resultFlg)
		{
			if (charRigidbody.velocity.x == 0.0f)
			{
				if ( !doOnesSunabokoriOff ) {
					//砂ぼこりをオフ
					characterBody.transform.Find ("Sunabokori").gameObject.SetActive ( false );
					doOnesSunabokoriOff = true;
				}

				if (!doOnesPickUpCar && resultFlg && niceLandingFlg) {
					GameObject pickUpCarObj = Tools.Instance.createObject ("FlyingAreaObj/PickUpCar" , transform);
					pickUpCarObj.transform.position  = Tools.Instance.getVector (characterBody.transform.position.x -100 , 0.0f , 15.0f);
					doOnesPickUpCar = true;

					UserData.countUpMailNo (19);
					UserData.countUpMailNo (18);
					UserData.countUpMailNo (17);
					UserData.countUpMailNo (6);
				}

				restartTimer -= Time.deltaTime;
				if (restartTimer < 0.0f)
				{
					//着地したので、臨時で広告表示
					#if UNITY_ANDROID && (!UNITY_EDITOR)
					if (Manager.Instance.appType == Manager.AppType.iOS_Android && !UserData.IAP_AdOff) {
					AdMobManager.Instance.ShowBunner();
					} else if(Manager.Instance.appType == Manager.AppType.Amazon){
					}
					#endif


					CharacterData charData = UserData.loadCharacterUserData(Manager.Instance.nowSelectCharacterData.id);

					if (Manager.Instance.nowSelectCharacterData.best_distance < resultDistance){
						Manager.Instance.nowSelectCharacterData.best_distance = resultDistance;
						newRecoardDistance = true;
						charData.best_distance = resultDistance;
						LeaderboardManager.Instance.SubmitScore ((int)resultDistance); 
					}

					if (Manager.Instance.nowSelectCharacterData.best_height < resultHeight && niceLandingFlg) {
						Manager.Instance.nowSelectCharacterData.best_height = resultHeight;
						newRecoardHeight = true;
						charData.best_height = resultHeight;
						resultCoin += (int)resultHeight / 10;
					}

					if (niceLandingFlg) {
						achievementCheck (resultHeight);
					}

					if (newRecoardDistance || newRecoardHeight) {
						UserData.saveCharacterUserData (charData);
					}
					float coinBonus = UserData.loadEquipmentItemParam (Consts.ParamCategory.CoinBonus ) / 100f;
					if (coinBonus == 0.0f) {
						coinBonus = 1.0f;
					}

					resultCoin += (int)((resultDistance / 10) * coinBonus);

					float starBonusFloat = (float)resultCoin * (float)resultStar * 0.1f;
					starBonus = (int)starBonusFloat;
					resultCoin += starBonus;

					UserData.coin += resultCoin;
					Manager.Instance.stageManager().createPopup("result" , true);
					nowDispResult = true;

					UserData.interFrequencyCount ++;

					UserData.flightCount ++;

					UserData.countUpMailNo (13);//着陸クリア
					UserData.countUpMailNo (5);//グラフ完了
					UserData.countUpMailNo (2);

					resultFlg = false;
					restartTimer = 2.0f;



				}
			}
		}
	}

	public void skyColorChange(Color changeColor , float time ,float backTime ){
		skyColor.changeColor (changeColor , time , backTime);
	}

	float bgmTimer;
	string timerBgmName;
	bool bgmTimerFlg;
	public void bgmPlayTimer(float timer , string bgmName){
		bgmTimer = timer;
		timerBgmName = bgmName;
		bgmTimerFlg = true;
	}

	float slowMotionTimer;
	public void slowMotion(float scale , float slowTime){
		Time.timeScale = scale;
		slowMotionTimer = slowTime;
	}

	int getShotCount(){
		int countNum = 0;

		int equiped = UserData.getEquipmentTypeItemId (Consts.ItemType.Hand);

		//ハンド系装備で判断
		if (equiped == 12) {//サンタの贈り物
			countNum += 6;
			countNum += UserData.loadUserItemData (equiped).level * 1;
		}

		return countNum;
	}

	float getHeadItemCount(){
		float countNum = 0.0f;

		int equiped = UserData.getEquipmentTypeItemId (Consts.ItemType.Head);

		//ヘッド系装備で判断
		if (equiped == (int)DataBaseMng.ShopitemID.ZUKIN) {
			countNum += 1.0f;
			countNum += UserData.loadUserItemData (equiped).level * 0.1f;
		}

		return countNum;
	}

	void testDataLoad() {
		Debug.Log ("■■■テストデータを使用します■■■");

		// テスト用
		List<CharacterData> characterDatas = Manager.Instance.CharacterDataSetting ().characterDatas;
		CharacterData charDataSetting = characterDatas.First (bean => bean.id == 1);

		CharacterData charDataUser = UserData.loadCharacterUserData(1);
		if (charDataUser != null) {
			CharacterData charData = new CharacterData();
			charData.id = charDataUser.id;
			charData.strangs = charDataUser.strangs + charDataSetting.strangs;
			charData.candle = charDataUser.candle + charDataSetting.candle;
			charData.stamina = charDataUser.stamina + charDataSetting.stamina;
			charData.speed = charDataUser.speed + charDataSetting.speed;
			charData.controll = charDataUser.controll + charDataSetting.controll;
			charData.best_distance = charDataUser.best_distance;
			Manager.Instance.nowSelectCharacterData = charData;
		}
	}


	void achievementCheck( float checkValue){
		if( 100.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.height01") == Consts.AchievmentStatusType.Lock ){
			StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.height01");
		}else if( 200.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.height02") == Consts.AchievmentStatusType.Lock ){
			StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.height02");
		}else if( 300.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.height03") == Consts.AchievmentStatusType.Lock ){
			StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.height03");
		}else if( 500.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.height04") == Consts.AchievmentStatusType.Lock ){
			StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.height04");
		}else if( 1000.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.height05") == Consts.AchievmentStatusType.Lock ){
			StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.height05");
		}else if( 1500.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.height06") == Consts.AchievmentStatusType.Lock ){
			StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.height06");
		}
	}

}
