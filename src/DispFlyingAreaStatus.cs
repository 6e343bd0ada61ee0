/*
 * Drives one HUD or result-screen element of the flying stage, picked by the inspector-set type.
 * Start caches the needed UI component and, for result types, writes final values or shows or
 * hides the object once from the shared flying-area setting. Update refreshes live values each
 * frame after that setting's nowReady flag is set. The Distance and Hight branches also write
 * resultDistance and resultHeight back into the setting, so FlyingAreaSetting's result step uses
 * numbers these HUD elements produced. Distance also runs an achievement threshold check each
 * frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DispFlyingAreaStatus : MonoBehaviour
{
	/// <summary>
	/// Each Start and Update branch keys on one member, so adding a member needs its own branch
	/// there.
	/// </summary>
	public enum Type {
		Candle,
		Distance,
		Hight,
		ResultDistance,
		ResultHight,
		ResultCoin,
		ResultBonus,
		ResultStar,
		ResultDistanceBestScore,
		ResultHightBestScore,
		ResultNewRecoradDistance,
		ResultNewRecoradHeight,
		Speed,
		characterChangeTime,
		BossDistance,
		ResultRankingDistance,
		ResultRankingHight,
		ShotCount,
		HeadItemCount,
		ResultNomalRecoradDistance,
		ResultNomalRecoradHeight,
	}

	public Type type;
	Image image;
	Text text;
	/// <summary>
	/// Character and flyStartArea are found lazily on the first ready frame and reused after that;
	/// Character also marks that this lookup has been done.
	/// </summary>
	GameObject Character;

	GameObject flyStartArea;

	Rigidbody charRigid;

	/// <summary>
	/// Y position of the character when the Hight branch first runs; heights are measured from it.
	/// </summary>
	float startHight;

	/// <summary>
	/// Set once the rank is shown, so the ranking text and the parent activation happen only once.
	/// </summary>
	bool rankingDispDoOnes;

	// Use this for initialization
	void Start () {
		if (type == Type.Candle) {
			image	= GetComponent<Image> ();
		} else if (type == Type.Distance || type == Type.Hight || type == Type.Speed || type == Type.BossDistance  ) {
			text	= GetComponent<Text> ();
		} else if (type == Type.ResultDistance) {
			text	= GetComponent<Text> ();
			text.text = Manager.Instance.flyingAreaSetting ().resultDistance.ToString ();
		} else if (type == Type.ResultHight) {
			text	= GetComponent<Text> ();
			// Without a nice landing, the height is replaced by fixed failure text. This matches
			// FlyingAreaSetting, which only credits height records when niceLandingFlg is set.
			if ( Manager.Instance.flyingAreaSetting().niceLandingFlg ){
				text.text = Manager.Instance.flyingAreaSetting ().resultHeight.ToString ();
			}else{
				text.text = "着陸失敗･･･";
			}
		} else if (type == Type.ResultCoin) {
			text	= GetComponent<Text> ();
			text.text = Manager.Instance.flyingAreaSetting ().resultCoin.ToString ();
		} else if (type == Type.ResultBonus) {
			text	= GetComponent<Text> ();
			text.text = "+" + Manager.Instance.flyingAreaSetting ().starBonus.ToString ();
		} else if (type == Type.ResultStar) {
			// The coin multiplier is 1 plus 0.1 per star, so resultStar 2 gives 1.2 and the label
			// begins "Coin1.2".
			float correctionResult = (Manager.Instance.flyingAreaSetting ().resultStar * 0.1f) + 1.0f;
			transform.Find ("Text").GetComponent<Text> ().text = "Coin" + correctionResult.ToString () + "倍!!";
			switch (Manager.Instance.flyingAreaSetting ().resultStar) {
			case 0:
				// With zero stars, star 0 is shown and the multiplier label, which would read 1,
				// is hidden.
				transform.Find ("star 0").gameObject.SetActive (true);
				transform.Find ("Text").gameObject.SetActive (false);
				break;
			case 1:
				transform.Find ("star 1").gameObject.SetActive (true);
				break;
			case 2:
				transform.Find ("star 2").gameObject.SetActive (true);
				break;
			case 3:
				transform.Find ("star 3").gameObject.SetActive (true);
				// Counted each time a three-star result element starts.
				UserData.starParfectCount ++;
				break;
			default:
			break;
			}
		} else if (type == Type.ResultDistanceBestScore) {
			text	= GetComponent<Text> ();
			text.text  = Manager.Instance.nowSelectCharacterData.best_distance.ToString ();
		} else if (type == Type.ResultHightBestScore) {
			text	= GetComponent<Text> ();
			text.text  = Manager.Instance.nowSelectCharacterData.best_height.ToString ();
		} else if (type == Type.ResultNewRecoradDistance) {
			// The new-record and normal-record elements test the same flag in opposite ways, so
			// only one of each pair stays active.
			if (!Manager.Instance.flyingAreaSetting().newRecoardDistance) {
				gameObject.SetActive (false);
			}
		} else if (type == Type.ResultNewRecoradHeight) {
			if (!Manager.Instance.flyingAreaSetting().newRecoardHeight) {
				gameObject.SetActive (false);
			}
		} else if (type == Type.ResultNomalRecoradDistance) {
			if(Manager.Instance.flyingAreaSetting().newRecoardDistance){
				gameObject.SetActive (false);
			}
		} else if (type == Type.ResultNomalRecoradHeight) {
			if ( Manager.Instance.flyingAreaSetting().newRecoardHeight) {
				gameObject.SetActive (false);
			}
		}else if ( type == Type.characterChangeTime ) {
			image	= GetComponent<Image> ();
		}else if ( type == Type.ResultRankingDistance ) {//リザルト画面でランキング
			// Authentication is only requested here; Update polls for the rank until
			// RankingUtility exposes currentPlayerScore.
			RankingUtility.Instance.Auth ();
			text = GetComponent<Text> ();
		}else if ( type == Type.ResultRankingHight) {
		}else if( type == Type.ShotCount){
			int equiped = UserData.getEquipmentTypeItemId (Consts.ItemType.Hand);
			// The shot counter is shown only with hand item 12 equipped; otherwise the element is
			// destroyed.
			if (equiped == 12) {
				transform.Find ("ShotImage").gameObject.SetActive (true);
				text = transform.Find ("ShotImage/Text").GetComponent<Text> ();
				text.text = Manager.Instance.flyingAreaSetting ().shotCount.ToString ();
			} else {
				Destroy (gameObject);
			}
		}else if( type == Type.HeadItemCount){
			int equiped = UserData.getEquipmentTypeItemId (Consts.ItemType.Head);
			if (equiped == (int)DataBaseMng.ShopitemID.ZUKIN) {
				transform.Find ("HeadItemImage").gameObject.SetActive (true);
				text = transform.Find ("HeadItemImage/Text").GetComponent<Text> ();
				text.text = Manager.Instance.flyingAreaSetting ().headItemCount.ToString ();
			} else {
				Destroy (gameObject);
			}
		}


	}

	// Update is called once per frame
	void Update () {
		if (type == Type.Candle)
		{
			// Fill ratio; for example, nowCandle 30 of maxCandle 60 gives 0.5.
			image.fillAmount = Manager.Instance.flyingAreaSetting ().nowCandle / Manager.Instance.flyingAreaSetting ().maxCandle;
		}
		
		else if (type == Type.Distance && Manager.Instance.flyingAreaSetting().nowReady )
		{
			if (Character == null) {
				// The first child of the "Character" object is the spawned character. Because
				// Character stays set afterwards, the lookup happens only once.
				Character = GameObject.Find ("Character").transform.GetChild (0).gameObject;
				flyStartArea = GameObject.Find ("FlyStartArea");
			}
			float dis = Character.transform.position.x - flyStartArea.transform.position.x;
			// Clamped so that positions behind the start area read 0.
			if (dis < 0.0f) {
				dis = 0.0f;
			}
			// Rounded to two places away from zero (for example, 12.3456 becomes 12.35) and stored
			// as the run's distance, which the result step in FlyingAreaSetting reads.
			Manager.Instance.flyingAreaSetting ().resultDistance = (float)System.Math.Round(dis, 2, MidpointRounding.AwayFromZero);
			text.text = Manager.Instance.flyingAreaSetting ().resultDistance.ToString ("0.00");

			// The unrounded distance goes to the achievement check.
			achievementCheck (dis);

		}
		else if (type == Type.Speed && Manager.Instance.flyingAreaSetting().nowReady )
		{
			if (Character == null) {
				charRigid = GameObject.Find ("Character").transform.GetChild (0).GetComponent<Rigidbody> ();
			}
			// Shows the rigidbody's speed magnitude to two decimals.
			text.text = charRigid.velocity.magnitude.ToString ("0.00");


		}
		else if ( type == Type.Hight && Manager.Instance.flyingAreaSetting().nowReady )
		{
			if (Character == null) {
				Character = GameObject.Find ("Character").transform.GetChild (0).gameObject;
				// The start height is captured on the first ready frame, so later heights are
				// relative to it.
				startHight = Character.transform.position.y;
			}
			float nowHight = Character.transform.position.y - startHight;
			if (nowHight < 0.0f)
			{
				nowHight = 0.0f;
			}
			nowHight = (float)System.Math.Round(nowHight, 2, MidpointRounding.AwayFromZero);
			// resultHeight keeps the highest value seen, while the text shows the current height.
			if (Manager.Instance.flyingAreaSetting().resultHeight < nowHight)
			{
				Manager.Instance.flyingAreaSetting().resultHeight = nowHight;
			}
			text.text = nowHight.ToString ("0.00");

		}
		else if (type == Type.characterChangeTime && Manager.Instance.flyingAreaSetting().nowReady) {
			image.fillAmount = Manager.Instance.flyingAreaSetting ().characterChangeTime / Manager.Instance.flyingAreaSetting ().maxCharacterChangeTime;
		}
		else if (type == Type.BossDistance && Manager.Instance.flyingAreaSetting().nowReady ) {
			if (Character == null) {
				Character = GameObject.Find ("Character").transform.GetChild (0).gameObject;
				flyStartArea = GameObject.Find ("FlyStartArea");
			}
			float dis = Character.transform.position.x - flyStartArea.transform.position.x;
			if (dis < 0.0f) {
				dis = 0.0f;
			}

			// Remaining distance to the boss spawn point, parsed from the table's string field.
			// For example, a spawn point of 500 with dis 480.5 leaves 19.5.
			float restDis = float.Parse(Manager.Instance.flyingAreaSetting ().spownBossData.spown_distance) - dis;

			restDis = (float)System.Math.Round(restDis, 2, MidpointRounding.AwayFromZero);
			// The countdown stays until the character is more than 3 units past the spawn point:
			// -2.5 still shows, while -3.5 switches to the passed state.
			if ( -3 < restDis) {
				text.text = restDis.ToString ("0.00");

			} else {
				// Removes the popup's surrounding labels and sets fixed passed text. Destroying
				// the popup's BossDistance status component ends its updates, so this branch runs
				// once for it.
				Destroy (Manager.Instance.flyingAreaSetting ().bossInfoPopup.transform.Find ("images/ato").gameObject);
				Destroy (Manager.Instance.flyingAreaSetting ().bossInfoPopup.transform.Find ("images/m").gameObject);
				text.text = "通過しました";
				Destroy (Manager.Instance.flyingAreaSetting ().bossInfoPopup.transform.Find ("images/BossDistance").GetComponent<DispFlyingAreaStatus> ());
			}
		}else if (type == Type.ShotCount ) {
			if (Manager.Instance.flyingAreaSetting ().nowReady) {
				text.text = Manager.Instance.flyingAreaSetting ().shotCount.ToString ();
			}

			// The counter removes itself once the result phase starts.
			if (Manager.Instance.flyingAreaSetting ().resultFlg) {
				Destroy (gameObject);
			}
		}else if (type == Type.HeadItemCount){
			if (Manager.Instance.flyingAreaSetting ().nowReady) {
				// A fractional count shown with one decimal, for example 1.3.
				text.text = Manager.Instance.flyingAreaSetting ().headItemCount.ToString ("0.0");
			}
			if (Manager.Instance.flyingAreaSetting ().resultFlg) {
				Destroy (gameObject);
			}
		}else if ( type == Type.ResultRankingDistance ) {//リザルト画面でランキング
			// Polls each frame until a score arrives, then shows the rank and activates the
			// element's grandparent.
			if(RankingUtility.Instance.currentPlayerScore != null && !rankingDispDoOnes){
				text.text = RankingUtility.Instance.currentPlayerScore.Rank.ToString ();
				transform.parent.parent.gameObject.SetActive (true);

				rankingDispDoOnes = true;
			}
		}


	}

	/// <summary>
	/// Only the Distance type acts here. The else-if chain requests at most one unlock popup per
	/// call: the lowest exceeded tier whose achievement is still Lock. For example, at 600 with the
	/// first tier locked, only that tier is requested; the second can follow on a later frame once
	/// the first is no longer Lock.
	/// </summary>
	void achievementCheck( float checkValue){
		if( type == Type.Distance){

			if( 100.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly01") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly01");
			}else if( 500.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly02") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly02");
			}else if( 1000.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly03") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly03");
			}else if( 2000.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly04") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly04");
			}else if( 3000.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly05") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly05");
			}else if( 4000.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly06") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly06");
			}else if( 5000.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly07") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly07");
			}else if( 10000.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly08") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly08");
			}else if( 20000.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly09") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly09");
			}else if( 25000.0f < checkValue && UserData.loadAchivementStatus ("moc.brideto.achiv.fly10") == Consts.AchievmentStatusType.Lock ){
				StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.fly10");
			}
		}

	}


}
