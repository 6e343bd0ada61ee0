/*
 * Represents one equipment slot on the title screen. equipmentItemBoxCreate shows the item
 * equipped in equipmentNo, or hides the slot's parts when the slot is empty. OnClick opens the
 * item popup for an unlocked slot and passes the slot number on; for a locked slot it opens the
 * unlock popup with that slot's price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPopupCreate : MonoBehaviour {

	public int equipmentNo;
	void Start () {
		equipmentItemBoxCreate ();
	}
	public void equipmentItemBoxCreate()
	{
		UserItemData equipmentData = UserData.getEquipmentNoItemId (equipmentNo);
		// An empty slot hides the icon, frame and level parts instead of clearing their contents.
		if (equipmentData == null) {
			transform.Find ("ItemIcon").gameObject.SetActive(false);
			transform.Find ("LvKage").gameObject.SetActive(false);
			transform.Find ("Lv").gameObject.SetActive(false);
			transform.Find ("Fream").gameObject.SetActive(false);
			transform.Find ("LvLabel").gameObject.SetActive(false);
		} else {
			transform.Find ("ItemIcon").gameObject.SetActive(true);
			transform.Find ("Lv").gameObject.SetActive(true);
			transform.Find ("LvKage").gameObject.SetActive(true);
			transform.Find ("Fream").gameObject.SetActive(true);
			transform.Find ("LvLabel").gameObject.SetActive(true);


			ItemSettingTable.Row itemRow = CSVManager.Instance.itemSetting.Find_item_id (equipmentData.item_id.ToString ());
			
			transform.Find ("Fream").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("ItemData/Fream/" + itemRow.reality);
			transform.Find ("ItemIcon").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("ItemData/ItemIcon/" + equipmentData.item_id.ToString ());
			transform.Find ("Lv").GetComponent<Text> ().text = equipmentData.level.ToString ();
			transform.Find ("LvKage").GetComponent<Text> ().text = equipmentData.level.ToString ();

		}
	}

	public void OnClick()
	{
		Manager.Instance.soundManager().PlaySE("click");

		if (UserData.unlockEquipmentCheck (equipmentNo)) {
			GameObject popup = Manager.Instance.stageManager().createPopup("item");
			// Assigned after the popup is created; ItemBoxCreate reads it in Start, which runs
			// later.
			popup.transform.Find ("ScrollView/Content").GetComponent<ItemBoxCreate>().equipmentNo = equipmentNo;

		} else {
			
			GameObject popup = Manager.Instance.stageManager().createPopup("unlock");
			UnlockButton unlockButton = popup.transform.Find ("bg/UnlockButton").GetComponent<UnlockButton>();
			unlockButton.equipmentNo = equipmentNo;
			// Slot 2 costs 10000 and slot 3 costs 100000; any other slot number leaves the price
			// and the coin text unset.
			if(equipmentNo == 2){
				unlockButton.price = 10000;
				popup.transform.Find ("bg/CoinCount").GetComponent<Text>().text = "10000";
			}else if(equipmentNo == 3){
				unlockButton.price = 100000;
				popup.transform.Find ("bg/CoinCount").GetComponent<Text>().text = "100000";
			}
		}
	}
}
