/*
 * On click, plays the click sound and opens the popup named popupName.
 */
using UnityEngine;

public class PopupButton : MonoBehaviour {

	public string popupName;

	public void OnClick () {
		Manager.Instance.soundManager ().PlaySE ("click");

		Manager.Instance.stageManager ().createPopup (popupName);
	}
}
