/*
 * Debug button that destroys itself in ProductionMode. Otherwise, OnClick sets training menus 1 to
 * 6 of character 1 to level 20, adds 10,000,000 coins, and adds 100 of each of the three gacha
 * ticket kinds.
 */
using UnityEngine;

public class LevelMax : MonoBehaviour {

	void Start () {
		if (Manager.Instance.appMode == Manager.Mode.ProductionMode) {
			Destroy (this.gameObject);
		}
	}
	public void OnClick () {
		UserData.saveTrainingLv (1, 1, 20);
		UserData.saveTrainingLv (1, 2, 20);
		UserData.saveTrainingLv (1, 3, 20);
		UserData.saveTrainingLv (1, 4, 20);
		UserData.saveTrainingLv (1, 5, 20);
		UserData.saveTrainingLv (1, 6, 20);

		UserData.coin += 10000000;
		UserData.gachaSRareTicket += 100;
		UserData.gachaRareTicket += 100;
		UserData.gachaTicket += 100;
	}
}
