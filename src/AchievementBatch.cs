/*
 * Shows a badge with the number of achievements whose saved status is Clear, recounting each time
 * the object is enabled and whenever dispSetting is called from an achievement button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementBatch : MonoBehaviour {

	public Text batchCount;
	public GameObject batchObj;

	void OnEnable() {
		dispSetting();
	}

	public void dispSetting() {
		int count = 0;

		List<AchievementTable.Row> allDatas = CSVManager.Instance.achievement.GetRowList();
		foreach (AchievementTable.Row row in allDatas) {
			Consts.AchievmentStatusType achievementFlg = UserData.loadAchivementStatus(row.achievement_code);
			if (Consts.AchievmentStatusType.Clear == achievementFlg) {
				count += 1;
			}
		}

		// With a count of zero the badge is hidden rather than showing 0.
		if (0 < count) {
			batchObj.SetActive(true);
			batchCount.text = count.ToString();
		} else {
			batchObj.SetActive(false);
		}

	}

}
