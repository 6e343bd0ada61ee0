/*
 * Closes the credit popup: plays the close sound, shows the banner ad again and destroys closeObj.
 */
using UnityEngine;

public class CreditClose : MonoBehaviour {

	public GameObject closeObj;

	public void OnClick() {
		Manager.Instance.soundManager().PlaySE("close");
		AdMobManager.Instance.ShowBunner();
		Destroy (closeObj);
	}
}
