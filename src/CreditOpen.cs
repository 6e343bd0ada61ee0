/*
 * Opens the credit popup after hiding the banner ad and playing the click sound.
 */
using UnityEngine;

public class CreditOpen : MonoBehaviour {

	// Btnクリック時開く
	public void OnClick() {
		AdMobManager.Instance.hideBunner();
		Manager.Instance.soundManager().PlaySE("click");
		Manager.Instance.stageManager().createPopup("credit");
	}
}
