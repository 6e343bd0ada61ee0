/*
 * Buys one level for item item_id. When enough coins are held, it deducts upgreadPrice, saves the
 * raised level and refreshes each view that shows the item. Otherwise it opens a popup about
 * coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUpgreadButton : MonoBehaviour
{

	public int upgreadPrice;
	public int item_id;
	public ItemBoxCreate itemBoxCreate;

	public Text lv;
	public Text lvKage;

	public bool enableButton = true;

	public void OnClick ()
	{
		// With enableButton false, a click does nothing at all.
		if (enableButton == false)
			return;

		// A price equal to the coin total is enough. For example, 300 coins buy a 300 upgrade and
		// leave 0.
		if (upgreadPrice <= UserData.coin) {
			//レベルアップ
			SoundManager.Instance.PlaySE ("levelup");
			UserData.coin -= upgreadPrice;
			UserItemData userItemData = UserData.loadUserItemData (item_id);
			userItemData.level++;
			UserData.saveUserItemData (userItemData);

			itemBoxCreate.selectItemCreate (item_id, true);

			lv.text = userItemData.level.ToString ();
			lvKage.text = userItemData.level.ToString ();

			// Each of the three equipment boxes is looked up by scene name and rebuilt so it shows
			// the new level.
			GameObject.Find ("ItemBox1").GetComponent<ItemPopupCreate> ().equipmentItemBoxCreate ();

			GameObject.Find ("ItemBox2").GetComponent<ItemPopupCreate> ().equipmentItemBoxCreate ();

			GameObject.Find ("ItemBox3").GetComponent<ItemPopupCreate> ().equipmentItemBoxCreate ();

		} else {
			//お金返してポップアップ
			if (Manager.Instance.appType == Manager.AppType.iOS_Android) {
				// The iOS_Android app type gets the coin popup, the other listed type gets a plain
				// message popup, and any other type gets no feedback.
				Manager.Instance.stageManager().createPopup("addCoin");
			} else if (Manager.Instance.appType == Manager.AppType.Amazon) {
				Manager.Instance.stageManager().createMessagePopup("ゴールドないよ","飛んでゴールドを貯めてね", "あいよ");
			}
		}


	}

}
