/*
 * Holds the game's master-data tables and fills each one from a CSV TextAsset assigned in the
 * Inspector. loadAllFile runs from Start, so components that read tables, such as
 * AchievementManager.GetAchievementDatas reading achievement, get loaded data only after this
 * object's Start has run. The Instance getter finds the object in the scene and logs an error if
 * there is none.
 */
using UnityEngine;

public class CSVManager : MonoBehaviour {

	static protected CSVManager instance;
	static public CSVManager Instance {
		get {
			if (instance == null) {
				instance = (CSVManager)FindObjectOfType (typeof(CSVManager));

				if (instance == null) {
					Debug.LogError ("CSVManager Instance Error");
				}
			}
			
			return instance;
		}
	}

	public TextAsset biomeSettingCSV;
	public TextAsset itemSettingCSV;
	public TextAsset itemParamSettingCSV;
	public TextAsset bossSpownSettingCSV;
	public TextAsset areadataCSV;
	public TextAsset achievementCSV;
	public TextAsset biomeSlotSettingCSV;
	public TextAsset gimicSettingCSV;
	public TextAsset mailDataCSV;
	public TextAsset informationCSV;

	/// <summary>
	/// Table objects are created with the component, so these fields are never null, even before
	/// loadAllFile runs.
	/// </summary>
	public biomeSettingTable biomeSetting = new biomeSettingTable();
	public ItemSettingTable itemSetting = new ItemSettingTable();
	public ItemParamSettingTable itemParamSetting = new ItemParamSettingTable();
	public bossSpownSettingTable bossSpownSetting = new bossSpownSettingTable();
	public areadataTable areadata = new areadataTable();
	public AchievementTable achievement = new AchievementTable();
	public BiomeSlotSettingTable biomeSlotSetting = new BiomeSlotSettingTable();
	public GimicSettingTable gimicSetting = new GimicSettingTable();
	public mailTable maildata = new mailTable();
	public informationTable information = new informationTable();

	/// <summary>
	/// マスターデータ全てをCSVから読み込む
	/// </summary>
	public void loadAllFile()
	{
		// Each table loads from its paired TextAsset field, so every field must be assigned in the
		// Inspector.
		biomeSetting.Load(biomeSettingCSV);
		itemSetting.Load(itemSettingCSV);
		itemParamSetting.Load(itemParamSettingCSV);
		bossSpownSetting.Load(bossSpownSettingCSV);
		areadata.Load(areadataCSV);
		achievement.Load(achievementCSV);
		biomeSlotSetting.Load(biomeSlotSettingCSV);
		gimicSetting.Load(gimicSettingCSV);
		maildata.Load(mailDataCSV);
		information.Load(informationCSV);
	}

	// Use this for initialization
	void Start () {
		loadAllFile();
	}

}
