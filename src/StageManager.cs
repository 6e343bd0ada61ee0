/*
 * Singleton that builds and tears down stages and creates popups. A stage is looked up by name;
 * creating it plays its BGM and instantiates its stage and UI prefabs from the stage resource
 * path. A flying-area stage hands its FlyingAreaSetting to the Manager. In the store build, banner
 * and interstitial ads are shown or hidden unless ads were bought off. Gimmick popups also add to
 * the coin total and drive a combo counter that Update resets after three seconds without a new
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector entry for one stage; an empty object name skips that prefab, and useBunnar and
/// useInter opt the stage into banner and interstitial ads.
/// </summary>
[System.Serializable]
public class StageData
{
    public string stageName;
    public string stageObjectName;
    public string uiObjectName;
    public string bgmName;
    public bool useBunnar;
    public bool useInter;
}

/// <summary>
/// Maps a popup key used by createPopup to a prefab name loaded under the stage resource path.
/// </summary>
[System.Serializable]
public class PopupData
{
    public string popupName;
    public string popupObjectName;
}

/// <summary>
/// ステージ系を編集
/// </summary>
public class StageManager : MonoBehaviour {

	//シングルトン
	protected static StageManager instance;
	public static StageManager Instance
	{
		get 
		{
			// Found lazily on first access; if no StageManager exists it logs an error, returns
			// null and searches again on the next access.
			if (instance == null) 
			{
				instance = (StageManager)FindObjectOfType (typeof(StageManager));

				if (instance == null) 
				{
					Debug.LogError ("StageManager Instance Error");
				}
			}
			return instance;
		}
	}

    /// <summary>
    /// When true, Start builds the stage named defultStageName; an unmatched name builds nothing.
    /// </summary>
    public bool isStartDefult = true;
    public string defultStageName;

    public StageData[] stageDatas;
    public PopupData[] popupDatas;

	public GameObject loadingPanel;

	// Use this for initialization
	private void Start () 
    {
        if (isStartDefult)
        {
            StageData data_stage = System.Array.Find(stageDatas, (StageData data) => data.stageName == defultStageName);
            if (data_stage != null)
            {
                createStage(data_stage);
            }
        }
	}

    private void createStage(StageData stageData)
    {
        Manager.Instance.soundManager().PlayBGM(stageData.bgmName);

        //StageObject作成
        if (stageData.stageObjectName != string.Empty)
        {
            GameObject stageObj = Tools.Instance.createObject
                ((GameObject)Resources.Load(Consts.RESOURCE_STAGE_PATH + stageData.stageObjectName), 
                    Manager.Instance.StageContainer.transform);
            
            // Only the stage named flyingarea calls resetFlyingAreaSetting.
            if (stageData.stageName == "flyingarea")
            {
                Manager.Instance.resetFlyingAreaSetting(stageObj.transform.GetComponent<FlyingAreaSetting>());
            }
        }
        //UIObject作成
        if (stageData.uiObjectName != string.Empty)
        {
           GameObject uiObj = Tools.Instance.createObject
                ((GameObject)Resources.Load(Consts.RESOURCE_STAGE_PATH + stageData.uiObjectName),
                    Manager.Instance.UiContainer.transform);
            // Zero offsets make the UI rect fill its anchor area exactly.
            uiObj.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            uiObj.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        }

        //バナーの有無
        if (stageData.useBunnar && ! UserData.IAP_AdOff)
        {
            // Ad calls are made only in the store build (iOS_Android); Amazon never shows or hides
            // ads here.
            if (Manager.Instance.appType == Manager.AppType.iOS_Android)
            {
                AdMobManager.Instance.ShowBunner();
            }
        }
        else
        {
            // The hide path runs both for stages without a banner and when ads were bought off.
            if (Manager.Instance.appType == Manager.AppType.iOS_Android)
            {
                AdMobManager.Instance.hideBunner();
            }
        }

        //インタースティシャル処理
        if (stageData.useInter && ! UserData.IAP_AdOff)
        {
            if (Manager.Instance.appType == Manager.AppType.iOS_Android)
            {
                showInterstitial();
            }
        }
    }

    /// <summary>
    /// ステージを全て削除
    /// </summary>
    public void deleteAllStage()
    {
        //Stage初期化
        foreach (Transform child in Manager.Instance.StageContainer.transform)
        {
            // Destroy is deferred to the end of the frame, so old children still exist while
            // changeStage builds the new stage in the same frame.
            Destroy(child.gameObject);
        }

        //UI初期化
        foreach (Transform child in Manager.Instance.UiContainer.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// An unknown name still clears everything, leaving both containers empty.
    /// </summary>
    public void changeStage(string stageName)
    {
        //古いStageの削除
        deleteAllStage();

        //次Stateの作成
        StageData data_stage = System.Array.Find(stageDatas, (StageData data) => data.stageName == stageName);
        if (data_stage != null)
        {
            createStage(data_stage);
        }
    }
    #region popup,message

    public GameObject createPopup(string popupName) {
        return createPopup (popupName, false);
    }

    public GameObject createPopup(string popupName, bool flyingAreaFlg)
    {
        //ポップアップをオブジェクト下層に作成
        Transform parent = null;
        // Flying-area popups go under its touch display transform; others go under the shared UI
        // container.
        if (flyingAreaFlg)
        {
            parent = Manager.Instance.flyingAreaSetting().touchDispTransform;
        }
        else
        {
            parent = Manager.Instance.UiContainer.transform;
        }

        // Returns null when popupName has no entry, so callers that use the result need the key to
        // exist.
        PopupData data_popup = System.Array.Find(popupDatas, (PopupData data) => data.popupName == popupName);
        GameObject popupObj = null;
        if (data_popup != null)
        {
            popupObj = Tools.Instance.createObject
            ((GameObject)Resources.Load(Consts.RESOURCE_STAGE_PATH + data_popup.popupObjectName), parent);
        }
        
        return popupObj;
    }

    public GameObject createMessagePopup(string title, string message, string button)
    {
        //ポップアップをオブジェクト下層に作成
        Transform parent = Manager.Instance.UiContainer.transform;
        PopupData data_popup = System.Array.Find(popupDatas, (PopupData data) => data.popupName == "message");
        GameObject popupObj = null;
        if (data_popup != null)
        {
            popupObj = Tools.Instance.createObject
            ((GameObject)Resources.Load(Consts.RESOURCE_STAGE_PATH + data_popup.popupObjectName), parent);
        }

        // Needs a message entry so popupObj is non-null, and a prefab with bg/title/Text, bg/Text
        // and bg/UnlockButton/Text.
        popupObj.transform.Find("bg/title/Text").GetComponent<Text>().text = title;
        popupObj.transform.Find("bg/Text").GetComponent<Text>().text = message;
        popupObj.transform.Find("bg/UnlockButton/Text").GetComponent<Text>().text = button;
        return popupObj;
    }

    public GameObject createQuestionPopup(string title, string message, string okbutton, string nobutton, GameObject callBackObj)
    {
        //ポップアップをオブジェクト下層に作成
        Transform parent = Manager.Instance.UiContainer.transform;
        PopupData data_popup = System.Array.Find(popupDatas, (PopupData data) => data.popupName == "question");
        GameObject popupObj = null;
        if (data_popup != null)
        {
            popupObj = Tools.Instance.createObject
            ((GameObject)Resources.Load(Consts.RESOURCE_STAGE_PATH + data_popup.popupObjectName), parent);
        }

        popupObj.transform.Find("bg/title/Text").GetComponent<Text>().text = title;
        popupObj.transform.Find("bg/Text").GetComponent<Text>().text = message;
        popupObj.transform.Find("bg/ok_button/Text").GetComponent<Text>().text = okbutton;
        // Only the OK button receives callBackObj; the cancel button gets just its label.
        popupObj.transform.Find("bg/ok_button").GetComponent<QuestionOkButton>().callBackObj = callBackObj;
        popupObj.transform.Find("bg/cancel_button/Text").GetComponent<Text>().text = nobutton;

        return popupObj;
    }
    #endregion
    #region Popup生成
    public GameObject createRewardPopup(int coinCountMin, int coinCountMax)
    {
        GameObject resultPopup = createPopup("interGetCoin");

        InterGetCoinController interCoinController = resultPopup.transform.Find("InterGetCoinController").GetComponent<InterGetCoinController>();
        // Integer Random.Range excludes the max, so (10, 20) yields 10 to 19.
        interCoinController.coin = Random.Range(coinCountMin, coinCountMax);
        return resultPopup;
    }

	/// <summary>
	/// Combo state: nowCombo marks an open window, comboCount counts gimmick popups in it, and
	/// comboLimit is the seconds left before Update resets it.
	/// </summary>
	private bool nowCombo;
	private int comboCount;
	private float comboLimit = 3f;

	private GameObject comboPopup;

	public GameObject createGimicPopup(string gimicMessage, int gimicBonusCoin)
	{
		// The param is a percentage with 0 meaning no bonus: 150 gives 1.5, and 0 falls back to 1.
		float coinBonus = UserData.loadEquipmentItemParam(Consts.ParamCategory.CoinBonus) / 100f;
		if (coinBonus == 0f) {
			coinBonus = 1f;
		}
		// The cast truncates: 25 coins at 1.3 give 32.
		int resultGimicBonusCoin = (int)(gimicBonusCoin * coinBonus);

		//ポップアップの作成
		GameObject scorePopup = Manager.Instance.stageManager().createPopup("gimic", true);
		scorePopup.transform.Find("BackgroundImage/GimicText").GetComponent<Text>().text = gimicMessage;
		scorePopup.transform.Find("BackgroundImage/BonusCoin").GetComponent<Text>().text = "+" + resultGimicBonusCoin.ToString();
		// Uses the count before this popup is added, shifting down 40 units per step and cycling
		// every four: counts 0 to 3 give 0, 40, 80, 120.
		scorePopup.transform.localPosition -= Tools.Instance.getVector(0f, (this.comboCount % 4) * 40f, 0f);
		//ジミックポイント加算


		Manager.Instance.flyingAreaSetting().resultCoin += resultGimicBonusCoin;

		//コンボ初期化

		nowCombo = true;
		// Each popup refills the window to three seconds, so a combo lasts while gaps stay under 3
		// s.
		comboLimit = 3f;

        //コンボ
        this.comboCount += 1; 
        if (1 < this.comboCount)
        {
			// The combo popup is created on the second hit and then only updated with the count
			// until a reset.
			if (this.comboCount == 2) {
				comboPopup = Manager.Instance.stageManager().createPopup("combo", true);
			}

            // The third hit awards one star, and only while comboStarFlg is still unset.
            if (this.comboCount == 3 && !Manager.Instance.flyingAreaSetting().comboStarFlg)
            {
                Manager.Instance.flyingAreaSetting().comboStarFlg = true;

                GameObject scorePopupTitle = createPopup("bonus", true);
                scorePopupTitle.transform.Find("BackgroundImage/StarTitleText").GetComponent<Text>().text = "Niceコンボ!!";
                Manager.Instance.flyingAreaSetting().resultStar++;
                Manager.Instance.soundManager().PlaySE("star");
                UserData.countUpMailNo(16);
            }

			comboPopup.transform.Find("images/Text").GetComponent<Text>().text = this.comboCount.ToString();
        }

        return scorePopup;
    }
    #endregion

    void Update()
	{
		if (nowCombo) {
			comboLimit -= Time.deltaTime;

			// On expiry the count and window reset, and an existing combo popup plays its Delete
			// trigger at normal speed.
			if (comboLimit < 0f)
			{
				this.comboCount = 0; 
				nowCombo = false;
				comboLimit = 3f;
				if (comboPopup == null) {
					return;
				}
				comboPopup.GetComponent<Animator> ().speed = 1f;
				comboPopup.GetComponent<Animator> ().SetTrigger ("Delete");
			}
		}
	}

	/// <summary>
	/// 実績ステータスがクリア状態に変更された時に呼ばれる。
	/// </summary>
	/// <param name="achievementCode">Achievement code.</param>
	public void createAchievementUnlockPopup(string achievementCode){
		//SE変更
		SoundManager.Instance.PlaySE("achievement_unlock");
		//実績から名前取得
		AchievementTable.Row row_achievement = CSVManager.Instance.achievement.Find_achievement_code(achievementCode);
		//ポップアップ生成
		GameObject popupObj = StageManager.Instance.createPopup("achievementUnlock");
		// The status is saved as Clear after the popup appears, which is what stops the gimmicks'
		// Lock checks from showing it again.
		popupObj.transform.Find("BackgroundImage/AchievementTitle").GetComponent<Text>().text = row_achievement.title;

		//ステータス保存
		UserData.saveAchivementStatus (achievementCode, Consts.AchievmentStatusType.Clear);
	}

    #region 広告表示
    //インターステイシャル表示
    public int interFrequency = 5;
    /// <summary>
    /// Counts calls in UserData and shows an ad once the count reaches interFrequency, then resets
    /// it; starting from 0 with 5, the ad shows on every sixth call.
    /// </summary>
    public void showInterstitial()
    {
		if (interFrequency <= UserData.interFrequencyCount)
		{
			AdMobManager.Instance.ShowInterstitial();
			UserData.interFrequencyCount = 0;
		}
		else
		{
			UserData.interFrequencyCount++;
		}
    }
    #endregion

}
