/*
 * When tapped, saves the chosen item into slot equipmentNo. It then rebuilds the three item boxes,
 * the status panel and the character's equipment display, and closes the popup by destroying its
 * parent.
 */
using UnityEngine;

public class EquipmentButton : MonoBehaviour {

	[HideInInspector]
	public int equipmentNo;
	[HideInInspector]
	public int item_id;

	public void OnClick() {
		// Choosing NO_ITEM plays the close sound and skips countUpMailNo, but is still saved into
		// the slot.
		if (item_id != (int)DataBaseMng.ShopitemID.NO_ITEM) {
			Manager.Instance.soundManager().PlaySE("equipment");
			UserData.countUpMailNo(9);
		} else {
			Manager.Instance.soundManager().PlaySE("close");
		}

		// Saved before the refreshes below so that they read the new equipment.
		UserData.saveEquipmentItem(equipmentNo, item_id);

		GameObject title = GameObject.Find("UI_Title");
		title.transform.Find("ItemBox1").GetComponent <ItemPopupCreate>().equipmentItemBoxCreate();
		title.transform.Find("ItemBox2").GetComponent <ItemPopupCreate>().equipmentItemBoxCreate();
		title.transform.Find("ItemBox3").GetComponent <ItemPopupCreate>().equipmentItemBoxCreate();

		title.transform.Find("StatusPanel").GetComponent <ClipBoradDispController>().OnEnable();

		EquipmentDispController.equipment(GameObject.Find("Character").transform.GetChild(0).gameObject);
		Destroy (transform.parent.gameObject);
	}
}
