/*
 * Builds the item list inside the item popup and fills its selection panel. Start creates a box
 * for each owned item, keeps the level labels of the box whose item is equipped in equipmentNo,
 * and shows that item as selected. selectItemCreate fills the panel and computes the upgrade
 * price. It then passes equipmentNo, item_id and the price to the ok, cancel and upgread buttons
 * found two levels above this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxCreate : MonoBehaviour {
	public GameObject itemBox;
	/// <summary>
	/// ItemPopupCreate.OnClick assigns this right after the popup is created, and Start runs later,
	/// so it reads the assigned slot.
	/// </summary>
	public int equipmentNo = 1;

	/// <summary>
	/// Level labels of the equipped item's box; they stay null when nothing is equipped in the
	/// slot.
	/// </summary>
	Text lv;
	Text lvKage;

	// Use this for initialization
	void Start () {
		int[] itemInfo = UserData.loadGetItemList ();
		// With no owned items, no boxes are made and the panel is left as it is.
		if(itemInfo == null){
			return;
		}
		UserItemData equipmentData = UserData.getEquipmentNoItemId (equipmentNo);
		int equipmentItemId = 0;
		if (equipmentData != null) {
			equipmentItemId = equipmentData.item_id;
		}
		for(int i= 0; i<itemInfo.Length;i++){

			// Boxes sit in one row 110 units apart, so the third item (i = 2) is at x 220.
			itemBoxCreateSetting(itemInfo[i],Tools.Instance.getVector(110 * i,0.0f),this.transform,equipmentItemId);
		}
		if (equipmentData != null) {
			selectItemCreate(equipmentData.item_id,false);
		}
	}
	
	public GameObject itemBoxCreateSetting(int item_id, Vector3 vector, Transform trans, int equipmentItemId){

		GameObject itemBoxObj = Tools.Instance.createObject(itemBox,trans );
		itemBoxObj.transform.localPosition = vector;


		UserItemData itemData = UserData.loadUserItemData (item_id);
		// Loads the item table on demand so that the row lookup below finds data.
		if (!CSVManager.Instance.itemSetting.IsLoaded ()) {
			CSVManager.Instance.loadAllFile ();
		}
		ItemSettingTable.Row itemRow = CSVManager.Instance.itemSetting.Find_item_id(item_id.ToString());

		ItemBoxButton itemBoxButton = itemBoxObj.GetComponent<ItemBoxButton>();
		itemBoxButton.item_id = item_id;
		itemBoxObj.transform.Find ("Fream").GetComponent<Image>().sprite = Resources.Load<Sprite> ("ItemData/Fream/"+itemRow.reality);
		itemBoxObj.transform.Find ("ItemIcon").GetComponent<Image>().sprite = Resources.Load<Sprite> ("ItemData/ItemIcon/"+item_id.ToString());
		itemBoxObj.transform.Find ("Lv").GetComponent<Text>().text = itemData.level.ToString();
		itemBoxObj.transform.Find ("LvKage").GetComponent<Text>().text = itemData.level.ToString();

		if (item_id == equipmentItemId) {
			lv = itemBoxObj.transform.Find ("Lv").GetComponent<Text>();
			lvKage = itemBoxObj.transform.Find ("LvKage").GetComponent<Text>();
		}

		return itemBoxObj;
	}

	public void selectItemCreate(int item_id,bool isUpdate)
	{
		// The SelectItem panel and the buttons are siblings two levels up, so this object must
		// stay at that depth in the popup.
		Transform selectBg = this.transform.parent.parent.Find ("SelectItem");
		selectBg.gameObject.SetActive (true);
		selectBg.Find ("Fream").gameObject.SetActive (true);
		selectBg.Find ("ItemIcon").gameObject.SetActive (true);
		selectBg.Find ("Lv").gameObject.SetActive (true);
		selectBg.Find ("LvKage").gameObject.SetActive (true);
		selectBg.Find ("LvLabel").gameObject.SetActive (true);
		selectBg.Find ("LvLabelKage").gameObject.SetActive (true);
		selectBg.Find ("Name2").gameObject.SetActive (true);
		selectBg.Find ("Fream").gameObject.SetActive (true);
		selectBg.Find ("ItemDescription/Text").gameObject.SetActive (true);
		selectBg.Find ("ItemDescription/Lv").gameObject.SetActive (true);
		selectBg.Find ("ItemDescription/LvLabel").gameObject.SetActive (true);
		selectBg.Find ("ItemDescription/upgreadCostBg").gameObject.SetActive (true);
		
		selectBg.parent.Find ("upgread").gameObject.SetActive (true);
		
		
		UserItemData itemData = UserData.loadUserItemData (item_id);
		if (!CSVManager.Instance.itemSetting.IsLoaded ()) {
			CSVManager.Instance.loadAllFile ();
		}
		ItemSettingTable.Row itemRow = CSVManager.Instance.itemSetting.Find_item_id(item_id.ToString());
		
		selectBg.Find ("Fream").GetComponent<Image>().sprite = Resources.Load<Sprite> ("ItemData/Fream/"+itemRow.reality);
		selectBg.Find ("ItemIcon").GetComponent<Image>().sprite = Resources.Load<Sprite> ("ItemData/ItemIcon/"+item_id.ToString());
		selectBg.Find ("Lv").GetComponent<Text>().text = itemData.level.ToString();
		selectBg.Find ("LvKage").GetComponent<Text>().text = itemData.level.ToString();
		selectBg.Find ("Name2").GetComponent<Text>().text = itemRow.name;
		selectBg.Find ("Fream").GetComponent<Image>().sprite = Resources.Load<Sprite> ("ItemData/Fream/"+itemRow.reality);
		selectBg.Find ("ItemDescription/Text").GetComponent<Text>().text = itemRow.description;
		selectBg.Find ("ItemDescription/Lv").GetComponent<Text>().text = itemData.level.ToString();
		
		// The price is the level squared times a rarity factor of 100, 200 or 500, so an R item at
		// level 3 costs 9 × 200 = 1800. Any other rarity keeps the bare square.
		int upgradePrice = (itemData.level * itemData.level);
		if (itemRow.reality == "N") {
			upgradePrice *= 100;
		}else if(itemRow.reality == "R"){
			upgradePrice *= 200;
		}else if(itemRow.reality == "SR"){
			upgradePrice *= 500;
		}
		
		EquipmentButton okButton = this.transform.parent.parent.Find ("ok").GetComponent<EquipmentButton>();
		okButton.equipmentNo = equipmentNo;
		okButton.item_id = item_id;
		
		EquipmentButton cancelButton = this.transform.parent.parent.Find ("cancel").GetComponent<EquipmentButton>();
		cancelButton.equipmentNo = equipmentNo;
		
		ItemUpgreadButton upgradeButton = this.transform.parent.parent.Find ("upgread").GetComponent<ItemUpgreadButton>();
		upgradeButton.upgreadPrice = upgradePrice;
		upgradeButton.item_id = item_id;
		upgradeButton.itemBoxCreate = this;

		// Below max level the price is shown and upgrading is enabled; at max level the button is
		// grayed and disabled.
		if (itemData.level < int.Parse (itemRow.max_level)) {
			
			selectBg.Find ("ItemDescription/upgreadCostBg/upgreadPrice").GetComponent<Text> ().text = upgradePrice.ToString ();
			this.transform.parent.parent.Find ("upgread").GetComponent<Image> ().color = Color.white;
			upgradeButton.enableButton = true;
		} else {
			selectBg.Find ("ItemDescription/upgreadCostBg/upgreadPrice").GetComponent<Text> ().text = "Max Level";
			this.transform.parent.parent.Find ("upgread").GetComponent<Image> ().color = new Color (130f / 255f, 130f / 255f, 130f / 255f);
			upgradeButton.enableButton = false;

		}

		// On an update, the labels already held by the upgrade button are kept. On a fresh
		// selection they are reset to the equipped item's labels, which ItemBoxButton then
		// replaces with the tapped box's.
		if (!isUpdate) {
			upgradeButton.lv = lv;
			upgradeButton.lvKage = lvKage;
		}
	}
}
