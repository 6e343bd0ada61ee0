/*
 * Turns room decorations on or off: for each achievement row, the objList slot at achievement_id
 * minus one is active only when that achievement is Unlock.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementRoomObj : MonoBehaviour {

	public GameObject[] objList;

	// Use this for initialization
	void Awake () {
		achievementObjCheck();
	}

	public void achievementObjCheck() {
		List<AchievementTable.Row> allDatas = CSVManager.Instance.achievement.GetRowList();
		foreach (AchievementTable.Row row in allDatas) {
			if (UserData.loadAchivementStatus((row.achievement_code)) == Consts.AchievmentStatusType.Unlock) {
				// achievement_id is one-based, so id 3 maps to objList[2].
				objList [int.Parse(row.achievement_id) - 1].SetActive(true);
			} else {
				objList [int.Parse(row.achievement_id) - 1].SetActive(false);
			}
		}
	}
}
