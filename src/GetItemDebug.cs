/*
 * Debug helper that writes "0" under two unlockEquipmentNo keys, adds one million coin and saves
 * item ids 1 through 11 at level 1 in equipment slot 0.
 */
using UnityEngine;

public class GetItemDebug : MonoBehaviour {

	public void push()
	{
		CacheDataStorage.Instance.setData ("unlockEquipmentNo2", "0");
		CacheDataStorage.Instance.setData ("unlockEquipmentNo3", "0");
		UserData.coin += 1000000;

		for (int i = 1; i < 12; i++) {
			UserItemData userItemData = new UserItemData ();
			userItemData.item_id = i;
			userItemData.level = 1;
			userItemData.equipmentNo = 0;
			UserData.saveUserItemData (userItemData);
		}
	}
}
