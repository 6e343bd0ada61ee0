/*
 * OnClick saves items 1 through 10 with level 0 and equipmentNo 0, then sets the cached
 * UserGetItemList to an empty string.
 */
using UnityEngine;

public class DebugReset : MonoBehaviour {

	public void OnClick () {
		for (int i = 1; i < 11; i++) {
			UserItemData uid = new UserItemData ();
			uid.item_id = i;
			uid.level = 0;
			uid.equipmentNo = 0;
			UserData.saveUserItemData (uid);
		}
		CacheDataStorage.Instance.setData ("UserGetItemList", string.Empty);
	}
}
