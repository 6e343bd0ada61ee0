/*
 * Builds the achievement list once, at Start. Table rows are grouped by saved status, and one menu
 * entry is made per row in the order Clear, then Lock, then Unlock, so rewards that can be
 * collected come first. Each entry's AchivementButton gets its achievement code and then draws
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementMenuCreate : MonoBehaviour {

	public GameObject menuObj;

	// Use this for initialization
	void Start () {
		List<AchievementTable.Row> allDatas = CSVManager.Instance.achievement.GetRowList();
		List<AchievementTable.Row> clearRows = new List<AchievementTable.Row>();
		List<AchievementTable.Row> unKnownRows = new List<AchievementTable.Row>();
		List<AchievementTable.Row> unlockRows = new List<AchievementTable.Row>();
		// Rows whose status is none of Lock, Clear or Unlock are not added to any list and so
		// never get a menu entry.
		foreach (AchievementTable.Row row in allDatas) {
			Consts.AchievmentStatusType achievementFlg = UserData.loadAchivementStatus((row.achievement_code));
			if (Consts.AchievmentStatusType.Lock == achievementFlg) {
				unKnownRows.Add(row);
			} else if (Consts.AchievmentStatusType.Clear == achievementFlg) {
				clearRows.Add(row);
			} else if (Consts.AchievmentStatusType.Unlock == achievementFlg) {
				unlockRows.Add(row);
			}
		}

		// These three loops set the display order; within each group, rows keep their table order.
		foreach (AchievementTable.Row row in clearRows) {
			createOneMenu(row);
		}

		foreach (AchievementTable.Row row in unKnownRows) {
			createOneMenu(row);
		}

		foreach (AchievementTable.Row row in unlockRows) {
			createOneMenu(row);
		}

		SyncAchivement();
	}

	private void createOneMenu(AchievementTable.Row menuData) {
		// The entry is parented to this transform and reset to scale one. dispSetting must run
		// after achivementCode is set, because it looks the row up by that code.
		GameObject menu = Tools.Instance.createObject(menuObj, transform);
		menu.transform.SetParent(transform);
		menu.transform.localScale = Vector3.one;
		AchivementButton button = menu.GetComponent <AchivementButton>();
		button.achivementCode = menuData.achievement_code;
		button.dispSetting();
	}

	private void SyncAchivement() {
		List<AchievementTable.Row> allDatas = CSVManager.Instance.achievement.GetRowList();
		foreach (AchievementTable.Row row in allDatas) {
			Consts.AchievmentStatusType achievementFlg = UserData.loadAchivementStatus((row.achievement_code));
			if (Consts.AchievmentStatusType.Unlock == achievementFlg) {
			}
		}
	}
}
