/*
 * Builds the game's starting objects in code: three containers and a Manager object that gets the
 * game's components in a fixed order. Each component can be filled from a JSON settings asset. The
 * Manager is then given the containers and ten CSV text assets, and only after that is it switched
 * on.
 */
using UnityEngine;

/// <summary>
/// メインシーンの代わり: シーンが持っていた Manager オブジェクトと3つのコンテナを作る。
/// 設定は Resources/Settings/&lt;コンポーネント名&gt;.json から、マスターデータは Resources/CSV/ から渡す。
/// </summary>
public class MainScene {

	/// <summary>
	/// The runtime calls this once when it loads, so nothing needs to reference MainScene for the
	/// objects to exist.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	static void Load () {
		GameObject stageContainer = new GameObject ("StageContainer");
		// The UI and popup containers get a RectTransform so that UI elements can be laid out
		// under them, while the stage container keeps a plain Transform.
		GameObject uiContainer = new GameObject ("UiContainer", typeof(RectTransform));
		GameObject popupContainer = new GameObject ("PopupContainer", typeof(RectTransform));

		// シーンの値が入ってから Awake が走るように、設定を終えてから有効にする
		GameObject managerObj = new GameObject ("Manager");
		managerObj.SetActive (false);

		// Start はこの順: Manager(初回の音量)と AdMobManager(バナー)が StageManager より先、CSVManager が表を読む誰よりも先
		Manager manager = add<Manager> (managerObj);
		add<Tools> (managerObj);
		add<CacheDataStorage> (managerObj);
		CSVManager csv = add<CSVManager> (managerObj);
		add<CharacterDataSetting> (managerObj);
		add<SoundManager> (managerObj);
		add<AdMobManager> (managerObj);
		AdfurikunMovieRewardManager movieReward = add<AdfurikunMovieRewardManager> (managerObj);
		movieReward.adfriUtility = add<AdfurikunMovieRewardUtility> (managerObj);
		add<InAppPurchaseManager> (managerObj);
		add<MapCreater> (managerObj);
		add<RankingUtility> (managerObj);
		add<LeaderboardManager> (managerObj);
		add<AchievementManager> (managerObj);
		add<StageManager> (managerObj);

		manager.StageContainer = stageContainer;
		manager.UiContainer = uiContainer;
		manager.PopupContainer = popupContainer;

		// Resources.Load gives null for a path with no asset, so a missing table file leaves its
		// field null.
		csv.biomeSettingCSV = Resources.Load<TextAsset> ("CSV/biomeSetting");
		csv.itemSettingCSV = Resources.Load<TextAsset> ("CSV/itemSetting");
		csv.itemParamSettingCSV = Resources.Load<TextAsset> ("CSV/itemParamSetting");
		csv.bossSpownSettingCSV = Resources.Load<TextAsset> ("CSV/bossSpownSetting");
		csv.areadataCSV = Resources.Load<TextAsset> ("CSV/areadata");
		csv.achievementCSV = Resources.Load<TextAsset> ("CSV/achievement");
		csv.biomeSlotSettingCSV = Resources.Load<TextAsset> ("CSV/biomeSlotSetting");
		csv.gimicSettingCSV = Resources.Load<TextAsset> ("CSV/gimicSetting");
		csv.mailDataCSV = Resources.Load<TextAsset> ("CSV/mailData");
		csv.informationCSV = Resources.Load<TextAsset> ("CSV/information");

		managerObj.SetActive (true);
	}

	/// <summary>
	/// Adds T, then overwrites its serialized fields from Settings/&lt;type name&gt;, for example
	/// Settings/SoundManager; fields the JSON leaves out keep their defaults, and types without
	/// such an asset keep all defaults. It is only called while managerObj is inactive, so Awake
	/// has not yet run when the overwrite lands.
	/// </summary>
	static T add<T> (GameObject obj) where T : Component {
		T component = obj.AddComponent<T> ();
		TextAsset setting = Resources.Load<TextAsset> ("Settings/" + typeof(T).Name);
		if (setting != null) {
			JsonUtility.FromJsonOverwrite (setting.text, component);
		}
		return component;
	}
}
