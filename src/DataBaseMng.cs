/*
 * Names shop item ids as numbers, with 0 meaning no item.
 */
using UnityEngine;

//アイテムIDの定義（CSV/itemSetting.csvのitem_idと合わせる）
public static class DataBaseMng
{
	public enum ShopitemID
	{
		NO_ITEM = 0,

		//羽
		NE_WINGS = 8,
		NA_WINGS = 9,
		KA_WINGS = 10,
		SE_WINGS = 11,

		//頭
		ZUKIN = 13
	}
}
