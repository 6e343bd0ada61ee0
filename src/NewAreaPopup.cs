/*
 * Shows a popup about a newly unlocked area after a boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewAreaPopup : MonoBehaviour {

	/// <summary>
	/// Acts only when unlockStageNo is non-zero. It opens the bossResult popup and fills its image,
	/// area name, description and unlock text from the area row keyed by
	/// spownBossData.biome_unlock_no. The sprite loads from FlyingAreaObj/TownInfo/ plus that
	/// number. spownBossData must already be set, as MapCreater.setSpownBoss does.
	/// </summary>
	public void NewAreaCheck(){
		Debug.Log ("Manager.Instance.flyingAreaSetting().unlockStageNo "+ Manager.Instance.flyingAreaSetting().unlockStageNo);
		if (Manager.Instance.flyingAreaSetting().unlockStageNo != 0) {

			GameObject popup = Manager.Instance.stageManager ().createPopup ("bossResult", true);
			popup.transform.Find ("bg/Image").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("FlyingAreaObj/TownInfo/" + Manager.Instance.flyingAreaSetting ().spownBossData.biome_unlock_no);
			popup.transform.Find ("bg/AreaName").GetComponent<Text> ().text = CSVManager.Instance.areadata.Find_area_id (Manager.Instance.flyingAreaSetting ().spownBossData.biome_unlock_no).name;
			popup.transform.Find ("bg/Discription").GetComponent<Text> ().text = CSVManager.Instance.areadata.Find_area_id (Manager.Instance.flyingAreaSetting ().spownBossData.biome_unlock_no).description;
			popup.transform.Find ("bg/UnlockGimic").GetComponent<Text> ().text = CSVManager.Instance.areadata.Find_area_id (Manager.Instance.flyingAreaSetting ().spownBossData.biome_unlock_no).unlock_item;
			Debug.Log (Manager.Instance.flyingAreaSetting ().spownBossData.biome_unlock_no);
		}
	}

}
