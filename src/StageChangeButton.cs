/*
 * Restores normal time scale, plays the click sound, then switches to stageName.
 */
using UnityEngine;

public class StageChangeButton : MonoBehaviour {

	public string stageName;

	public void OnClick () {
		Time.timeScale = 1;
		Manager.Instance.soundManager ().PlaySE ("click");

		Manager.Instance.stageManager ().changeStage (stageName);
	}
}
