/*
 * Buys an unlock: if coins cover the price, it deducts them, unlocks equipmentNo, refreshes the
 * title status panel, shows a success message and destroys the offer popup; otherwise it shows a
 * prompt that depends on the app type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockButton : MonoBehaviour {
	public int price;
	public int equipmentNo;
	public GameObject popup;

	public void OnClick() {
		// A price equal to the balance counts as affordable and leaves zero coins.
		if (price <= UserData.coin) {
			UserData.coin -= price;
			UserData.unlockEquipment(equipmentNo);
			GameObject title = GameObject.Find("UI_Title");
			title.transform.Find("StatusPanel").GetComponent<ClipBoradDispController>().OnEnable();
			Manager.Instance.stageManager().createMessagePopup("やったねっ!!", "装備枠が１枠増えました！！\nずーーっとです。おめでとう！！", "わ〜いっ!!");
			Object.Destroy(popup);
		} else {
			// App types other than these two get no feedback.
			if (Manager.Instance.appType == Manager.AppType.iOS_Android) Manager.Instance.stageManager().createPopup("addCoin");
			else if(Manager.Instance.appType == Manager.AppType.Amazon) Manager.Instance.stageManager().createMessagePopup("ゴールドないよ", "飛んでゴールドを貯めてね", "あいよ");
		}
	}
}
