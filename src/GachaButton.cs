/*
 * Runs one gacha draw in two phases. OnClick, called by GachaStartButton with the button's Type as
 * an int, counts the pull and checks pull-count achievements. It then rolls a rarity, loads that
 * rarity's item rows into itemList, picks the capsule sprite, pulls the lever animation and sets
 * nowGacha. doGacha, reached through GachaResultWindowCreate.wareta, draws one item from itemList
 * by weight. It saves the item as new, levels it up, or grants a normal ticket at max level, then
 * fills the result popup and clears nowGacha. choiceReality and itemList carry the roll from the
 * first phase to the second, so doGacha needs a prior OnClick.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

public class GachaButton : MonoBehaviour {

	//public 変数-------------------------------------

	public bool nowGacha;
	public Animator gachaAnime;


	public Text fukidashi;
	/// <summary>
	/// Rows of the rolled rarity, filled by OnClick and consumed by doGacha.
	/// </summary>
	public List<ItemSettingTable.Row> itemList;

	public Image capsule;
	/// <summary>
	/// An N capsule takes one of these at random; R and SR each use a single sprite.
	/// </summary>
	public Sprite[] nSara;
	public Sprite rSara;
	public Sprite srSara;

	/// <summary>
	/// Kept until doGacha so that the achievement for the drawn rarity is checked there.
	/// </summary>
	private int choiceReality;

	/// <summary>
	/// Percent weights that realityChoice treats as consecutive bands over 0–99: with these values
	/// N covers 0–88, R 89–96 and SR 97–99.
	/// </summary>
	public int realityN = 89;
	public int realityR = 8;
	public int realitySR = 3;




	//public methods---------------------------------
	
	public void OnClick(int type)
	{
		if (this.nowGacha) {
			return;
		}

		// Counted at lever time, before the result, so checkAchievement sees the new total.
		UserData.totalGachaCount++;
		checkAchievement ();

		// 1, 2 and 3 map to the N, R and SR tables.
		this.choiceReality = realityChoice (type);
		// When realityChoice returns 0 none of these branches runs, and itemList and the capsule
		// sprite keep their previous values.
		if (choiceReality == 1) {
			itemList = CSVManager.Instance.itemSetting.FindAll_reality ("N");
			capsule.sprite = this.nSara[Random.Range(0,this.nSara.Length)];
		} else if (choiceReality == 2) {
			itemList = CSVManager.Instance.itemSetting.FindAll_reality ("R");
			capsule.sprite = this.rSara;
		} else if (choiceReality == 3) {
			itemList = CSVManager.Instance.itemSetting.FindAll_reality ("SR");
			capsule.sprite = this.srSara;
		}

		SoundManager.Instance.PlaySE ("gacha_rever");

		gachaAnime.SetTrigger ("doLever");
		nowGacha = true;
	}

	public void doGacha()
	{
		
		Manager.Instance.soundManager().PlaySE("gacha_popup");
		
		// Weighted pick from the rows loaded by OnClick.
		ItemSettingTable.Row gachaItem = lotChoice (itemList);
		
		UserData.countUpMailNo (8);
		
		GameObject gachaResult = Manager.Instance.stageManager ().createPopup ("gacharesult");
		UserItemData userItemData = new UserItemData ();
		userItemData.item_id = int.Parse (gachaItem.item_id);
		
		// When loadGetItemList gives null, every item counts as new.
		int[] getItemList = UserData.loadGetItemList ();
		int ownedId = 0;
		if (getItemList != null) {
			// FirstOrDefault yields 0 when the id is absent, so ownedId 0 marks a first-time item.
			ownedId = getItemList.FirstOrDefault (no => no == int.Parse (gachaItem.item_id));
		}
		if (ownedId == 0) {
			gachaResult.transform.Find ("bg/NewItem").gameObject.SetActive (true);
			gachaResult.transform.Find ("bg/LevelUp").gameObject.SetActive (false);
			gachaResult.transform.Find ("bg/title/Text").GetComponent<Text> ().text = "新しいアイテムGet!!";
			gachaResult.transform.Find ("bg/NewItem/Fream").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("ItemData/Fream/" + gachaItem.reality);
			gachaResult.transform.Find ("bg/NewItem/ItemIcon").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("ItemData/ItemIcon/" + gachaItem.item_id.ToString ());
			gachaResult.transform.Find ("bg/NewItem/Name2").GetComponent<Text> ().text = gachaItem.name;
			userItemData.level = 1;
			userItemData.equipmentNo = 0;
			UserData.saveUserItemData (userItemData);
		} else {
			// The max level comes from the item table row, and the current level comes from the
			// player's saved item data.
			ItemSettingTable.Row itemRow = CSVManager.Instance.itemSetting.Find_item_id (gachaItem.item_id);
			UserItemData itemData = UserData.loadUserItemData (int.Parse (gachaItem.item_id));
			if (itemData.level < int.Parse (itemRow.max_level)) {
				gachaResult.transform.Find ("bg/NewItem").gameObject.SetActive (false);
				gachaResult.transform.Find ("bg/LevelUp").gameObject.SetActive (true);
				gachaResult.transform.Find ("bg/title/Text").GetComponent<Text> ().text = "これ、持ってた！";
				gachaResult.transform.Find ("bg/Text").GetComponent<Text> ().text = "残念だったね！\nけどアイテムのレベルがアップしたから\n良かったね！！！";
				gachaResult.transform.Find ("bg/LevelUp/Fream").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("ItemData/Fream/" + gachaItem.reality);
				gachaResult.transform.Find ("bg/LevelUp/ItemIcon").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("ItemData/ItemIcon/" + gachaItem.item_id.ToString ());
				gachaResult.transform.Find ("bg/LevelUp/Name2").GetComponent<Text> ().text = gachaItem.name;
				gachaResult.transform.Find ("bg/LevelUp/LevelUp").GetComponent<Text> ().text = "Lv." + itemData.level.ToString () + " → Lv." + (itemData.level+1).ToString ();
				userItemData.level = itemData.level+1;
				// The equipment slot is carried over so that a level-up does not unequip the item.
				userItemData.equipmentNo = itemData.equipmentNo;
				UserData.saveUserItemData (userItemData);
			} else {
				// At max level nothing is saved and the level text shows the same level twice. A
				// normal gacha ticket is added instead, and the NomalGachaButton label is
				// refreshed to show the new count.
				gachaResult.transform.Find ("bg/NewItem").gameObject.SetActive (false);
				gachaResult.transform.Find ("bg/LevelUp").gameObject.SetActive (true);
				gachaResult.transform.Find ("bg/title/Text").GetComponent<Text> ().text = "これ、持ってた！";
				gachaResult.transform.Find ("bg/Text").GetComponent<Text> ().text = "レベルMAXだったみたいだね！\n<color=#ffff00ff>ノーマルガチャチケット</color>あげるよ！";
				gachaResult.transform.Find ("bg/LevelUp/Fream").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("ItemData/Fream/" + gachaItem.reality);
				gachaResult.transform.Find ("bg/LevelUp/ItemIcon").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("ItemData/ItemIcon/" + gachaItem.item_id.ToString ());
				gachaResult.transform.Find ("bg/LevelUp/Name2").GetComponent<Text> ().text = gachaItem.name;
				gachaResult.transform.Find ("bg/LevelUp/LevelUp").GetComponent<Text> ().text = "Lv." + itemData.level.ToString () + " → Lv." + (itemData.level).ToString ();
				UserData.gachaTicket++;
				GameObject.Find("NomalGachaButton").GetComponent<GachaStartButton>().dispSet();
			}
		}


		// Only the achievement for the drawn rarity is checked. The popup is raised only while its
		// status is still Lock.
		if (choiceReality == 1 && UserData.loadAchivementStatus ("moc.brideto.achiv.gachaN") == Consts.AchievmentStatusType.Lock) {
			Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.gachaN");
		} else if (choiceReality == 2 && UserData.loadAchivementStatus ("moc.brideto.achiv.gachaR") == Consts.AchievmentStatusType.Lock) {
			Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.gachaR");
		} else if (choiceReality == 3 && UserData.loadAchivementStatus ("moc.brideto.achiv.gachaSR") == Consts.AchievmentStatusType.Lock) {
			Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.gachaSR");
		}

		// Resets the machine animation, and clearing nowGacha lets the next pull start.
		gachaAnime.SetTrigger ("reset");
		nowGacha = false;
	}


	//private methods-------------------------
	private int realityChoice(int type)
	{
		// The roll's lower bound is raised to skip lower bands: Normal rolls 0–99, Rare starts at
		// realityN and SRare at realityN + realityR. With the defaults a Rare roll lands in 89–99,
		// giving R on 8 of 11 values and SR on 3, while an SRare roll lands in 97–99 and always
		// gives SR.
		int sumPercent = 0;
		if (type == (int)GachaStartButton.Type.Rare) {
			sumPercent += realityN;
		} else if (type == (int)GachaStartButton.Type.SRare) {
			sumPercent += realityN + realityR;
		} 
		
		// Random.Range with ints excludes the upper bound, so 100 is never rolled.
		int rand = Random.Range(0 + sumPercent, 100);
		if (rand < realityN) {
			return 1;
		}
		
		if (realityN <= rand && rand < realityN + realityR) {
			return 2;
		}
		
		if (realityR <= rand && rand < realityN + realityR + realitySR) {
			return 3;
		}
		
		// Reached only when the roll is at or above the sum of the three weights.
		return 0;
	}
	
	
	private ItemSettingTable.Row lotChoice(List<ItemSettingTable.Row> itemList)
	{
		// Each row's lot string is parsed as its weight. With lots 5, 3 and 2 the sum is 10; a
		// roll of 6 becomes 1 after the first row and -2 after the second, so the second row is
		// picked.
		int sumLot = 0;
		foreach (ItemSettingTable.Row item in itemList) {
			sumLot += int.Parse (item.lot);
		}
		
		int rand = Random.Range(0, sumLot);
		foreach (ItemSettingTable.Row item in itemList) {
			rand -= int.Parse (item.lot);
			if (rand < 0) {
				return item;
			}
		}
		// An empty list skips both loops and yields null.
		return null;
		
	}


	private void checkAchievement()
	{
		
		// The else-if chain raises at most one popup per pull, for the lowest reached threshold
		// that is still Lock. With 10 pulls and gacha1 still Lock, only gacha1 is shown, and
		// gacha10 waits for a later pull.
		if (1 <= UserData.totalGachaCount && UserData.loadAchivementStatus ("moc.brideto.achiv.gacha1") == Consts.AchievmentStatusType.Lock) {
			StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.gacha1");
		} else if (10 <= UserData.totalGachaCount && UserData.loadAchivementStatus ("moc.brideto.achiv.gacha10") == Consts.AchievmentStatusType.Lock) {
			StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.gacha10");
		} else if (100 <= UserData.totalGachaCount && UserData.loadAchivementStatus ("moc.brideto.achiv.gacha100") == Consts.AchievmentStatusType.Lock) {
			StageManager.Instance.createAchievementUnlockPopup ("moc.brideto.achiv.gacha100");
		}
	}
}
