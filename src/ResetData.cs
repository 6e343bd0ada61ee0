/*
 * Debug control that destroys itself in ProductionMode. Otherwise, Click resets the selected
 * character's training and stats for every menu, and DeleteAll erases every PlayerPrefs key.
 */
using UnityEngine;

public class ResetData : MonoBehaviour {

	void Start () {
		if (Manager.Instance.appMode == Manager.Mode.ProductionMode) {
			Destroy (this.gameObject);
		}
	}

	public void Click () {
		foreach(MenuData data in Manager.Instance.menuDatas){
			// The training time is stored as the string "0", and the level goes back to 1 rather
			// than 0.
			UserData.saveTrainingTime(Manager.Instance.nowSelectCharacterData.id,data.menuId,"0");
			UserData.saveTrainingLv(Manager.Instance.nowSelectCharacterData.id,data.menuId,1);

			// A zeroed record for the selected character is built and saved on each pass, so an
			// empty menuDatas saves nothing.
			CharacterData charaData = new CharacterData ();
			charaData.id = Manager.Instance.nowSelectCharacterData.id;
			charaData.strangs = 0;
			charaData.candle = 0;
			charaData.stamina = 0;
			charaData.speed = 0;
			charaData.controll = 0;
			charaData.best_distance = 0;
			charaData.best_height = 0;
			UserData.saveCharacterUserData(charaData);
		}

	}
	public void DeleteAll () {
		PlayerPrefs.DeleteAll ();
	}
}
