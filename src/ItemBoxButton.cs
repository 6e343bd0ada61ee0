/*
 * Handles a tap on one item box. It shows the item in the selection panel of the parent
 * ItemBoxCreate, then points the Popup_Item upgrade button at this box's level labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxButton : MonoBehaviour {
	[HideInInspector]
	public int item_id;
	
	public void OnClick(){
		Manager.Instance.soundManager().PlaySE("selectItem");
		ItemBoxCreate itemBoxCreate = transform.parent.GetComponent<ItemBoxCreate>();
		itemBoxCreate.selectItemCreate(item_id,false);
		GameObject popup = GameObject.Find("Popup_Item");
		ItemUpgreadButton upgradeButton = popup.transform.Find("upgread").GetComponent<ItemUpgreadButton>();
		// Must follow selectItemCreate, which with isUpdate false sets these labels to the
		// equipped item's labels.
		upgradeButton.lv = transform.Find("Lv").GetComponent<Text>();
		upgradeButton.lvKage = transform.Find("LvKage").GetComponent<Text>();

	}
}
