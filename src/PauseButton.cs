/*
 * Opens the option popup as a pause menu: it shows its Button, titles it "Pause" and freezes game
 * time by setting Time.timeScale to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour {

	public void OnClick(){
		GameObject popup= Manager.Instance.stageManager().createPopup ("option");
		popup.transform.Find ("Button").gameObject.SetActive (true);
		popup.transform.Find ("title/Text").GetComponent<Text> ().text = "Pause";
		Time.timeScale = 0;
	}
}
