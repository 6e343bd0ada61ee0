/// <summary>
/// Shared constants: resource folder prefixes, training base values, weather height and light
/// values, and enums for mail, equipment slots, parameter categories, achievements and share
/// incentives; EquipmentDispController passes ItemType values to UserData and compares achievement
/// status with AchievmentStatusType.Lock.
/// </summary>
public class Consts
{
	// リソースのパス
	public const string RESOURCE_STAGE_PATH = "Stage/";
	/// <summary>
	/// Both folder prefixes end in '/', so an asset name can be appended by plain concatenation,
	/// e.g. RESOURCE_POPUP_PATH + name.
	/// </summary>
	public const string RESOURCE_POPUP_PATH = "Popup/";

	public enum MailStatus
	{
		NotRead = 0,
		Readed
	}

	// アイテムタイプ
	public enum ItemType
	{
		/// <summary>
		/// Numbering starts at 1, giving Hand 1 through Head 5; there is no 0 member, so
		/// default(ItemType) is not a named slot.
		/// </summary>
		Hand = 1,	// 手
		Armor,	// 鎧
		Shoes,	// 靴
		Wings,	// 羽
		Head	// 頭
	}

	// トレーニングムービーID
	public const int TRAINING_BASE_PARAM_STRANGS	= 1;	// 力
	public const int TRAINING_BASE_PARAM_CANDLE		= 10;	// 灯火
	public const int TRAINING_BASE_PARAM_STAMINA	= 1;	// スタミナ
	public const int TRAINING_BASE_PARAM_SPEED		= 1;	// スピード
	public const int TRAINING_BASE_PARAM_CONTROLL	= 1;	// 調整
	public const int TRAINING_BASE_PARAM_ATTACK		= 15;	// 攻撃力

	public enum ParamCategory
	{
		/// <summary>
		/// Members after Neutral take implicit values, Strangs 1 up to Attack 13, so inserting a
		/// member mid-list renumbers everything after it.
		/// </summary>
		Neutral = 0
		, Strangs
		, Speed
		, Stamina
		, Controll
		, Candle
		, Landing
		, Gravity
		, WingSkip
		, SpringLanding
		, SpringPower
		, ClowTime
		, CoinBonus
		, Attack
	}

	// 天気の基準とする高さのポイント
	public const int WETHER_YPOINT_SUNNY = 0;
	public const int WETHER_YPOINT_LITTLECLOUDY = 300;
	public const int WETHER_YPOINT_HIGHCLOUDY = 250;
	public const int WETHER_YPOINT_RAINY = 250;
	public const int WETHER_YPOINT_THUNDERRAINY = 300;

	// 曇りの時の光源値
	public const float WETHER_LIGHT_POINT_LITTLECLOUDY = 0.05f;
	public const float WETHER_LIGHT_POINT_HIGHCLOUDY = 0.15f;
	public const float WETHER_LIGHT_POINT_RAINY = 0.2f;
	public const float WETHER_LIGHT_POINT_THUNDERRAINY = 0.25f;

	// アチーブメントの状態
	public enum AchievmentStatusType
	{
		Lock		=	0,
		Clear		=	1,
		Unlock		=	2
	}

	// アチーブメントの報酬のタイプ
	public enum AchievmentItemType
	{
		Coin = 1,
		GachaNomal,
		GachaRare,
		GachaSRare
	}
	
	// 法則性はないが　DBのスキーマも、これにIDを当てているので、変えて欲しくない
	public enum ShareIncentiveStatus
	{
		Ready = 0,
		Get,
		NotReady

	}


// 課金アイテムのプロダクトID
    public const string PRODUCT_ID_DOUBLE_COIN = "moc.brideto.ikaros.doubleCoin";
}
