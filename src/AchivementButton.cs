/*
 * Draws one achievement entry and handles taps on it. dispSetting looks the row up by
 * achivementCode and picks the medal sprite, the glow object and the reward text from the saved
 * status, plus an icon from the row's item type. OnClick acts only on the Clear status. It adds
 * the reward to the matching currency, saves Unlock, refreshes the room decorations and redraws
 * the entry. The badge count is refreshed after every tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivementButton : MonoBehaviour {

	public string achivementCode;
	public Image itemTypeImage;
	public Sprite coinSprite;
	public Sprite nomalSprite;
	public Sprite rSprite;
	public Sprite srSprite;
	public Image medalImage;
	public Sprite lockSprite;
	public Sprite unlockSprite;
	public Text title;
	public Text value;
	public Text reward;
	public GameObject hikari;

	public void dispSetting() {
		// achivementCode must be set first, since both the row lookup and the status load use it.
		AchievementTable.Row clearRow = CSVManager.Instance.achievement.Find_achievement_code(achivementCode);
		Consts.AchievmentStatusType achievementFlg = UserData.loadAchivementStatus(achivementCode);
		title.text = clearRow.title;
		value.text = clearRow.value;

		// The reward text is set here and then replaced for the Unlock status below, so the order
		// matters.
		reward.text = clearRow.reward;

		//動的に書き換えたいため
		if (Consts.AchievmentStatusType.Lock == achievementFlg) {
			//未設定の場合、（未解放）
			medalImage.sprite = lockSprite;
			hikari.SetActive(false);
		} else if (Consts.AchievmentStatusType.Clear == achievementFlg) {
			//クリアー済みの場合（タップしたら報酬もらえる）
			medalImage.sprite = lockSprite;
			hikari.SetActive(true);
		} else if (Consts.AchievmentStatusType.Unlock == achievementFlg) {
			//アンロック済み（報酬ゲット済み）
			medalImage.sprite = unlockSprite;
			hikari.SetActive(false);

			//報酬の値をクリアーに書き換え
			reward.text = "クリアー";
		}

		// item holds the enum's integer value as text, so each case compares against that number's
		// string form. An item that matches no case keeps the previous sprite.
		if (clearRow.item == ((int)Consts.AchievmentItemType.Coin).ToString()) {
			itemTypeImage.sprite = coinSprite;
		} else if (clearRow.item == ((int)Consts.AchievmentItemType.GachaNomal).ToString()) {
			itemTypeImage.sprite = nomalSprite;
		} else if (clearRow.item == ((int)Consts.AchievmentItemType.GachaRare).ToString()) {
			itemTypeImage.sprite = rSprite;
		} else if (clearRow.item == ((int)Consts.AchievmentItemType.GachaSRare).ToString()) {
			itemTypeImage.sprite = srSprite;
		}
	}
	
	public void OnClick() {
		Consts.AchievmentStatusType achievementFlg = UserData.loadAchivementStatus(achivementCode);
		if (Consts.AchievmentStatusType.Clear == achievementFlg) {

			//サウンド
			SoundManager.Instance.PlaySE("achievement_click");
			AchievementTable.Row clearRow = CSVManager.Instance.achievement.Find_achievement_code(achivementCode);
			if (clearRow.item == ((int)Consts.AchievmentItemType.Coin).ToString()) {
				// reward is parsed as an integer here, before the status is saved.
				UserData.coin += int.Parse(clearRow.reward);
			} else if (clearRow.item == ((int)Consts.AchievmentItemType.GachaNomal).ToString()) {
				UserData.gachaTicket += int.Parse(clearRow.reward);
			} else if (clearRow.item == ((int)Consts.AchievmentItemType.GachaRare).ToString()) {
				UserData.gachaRareTicket += int.Parse(clearRow.reward);
			} else if (clearRow.item == ((int)Consts.AchievmentItemType.GachaSRare).ToString()) {
				UserData.gachaSRareTicket += int.Parse(clearRow.reward);
			}

			// Saving Unlock before the redraw makes dispSetting show the unlocked medal, and a
			// second tap no longer passes the Clear check.
			UserData.saveAchivementStatus(achivementCode, Consts.AchievmentStatusType.Unlock);
			// Both lookups are by object name, so objects named HomeObject and AchievementBatch
			// must exist in the scene.
			GameObject.Find ("HomeObject").GetComponent <AchievementRoomObj>().achievementObjCheck();
			achievementFlg = Consts.AchievmentStatusType.Unlock;
			dispSetting();
		}
		//アチーブメントのステータス変更と報酬の配布を行う。

		GameObject.Find("AchievementBatch").GetComponent <AchievementBatch>().dispSetting();
	}
}
