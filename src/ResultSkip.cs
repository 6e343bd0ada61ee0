/*
 * While the result screen is shown, speeds the result popup's animator a hundredfold and removes
 * this skip button.
 */
using UnityEngine;

public class ResultSkip : MonoBehaviour {

	public void  OnClick(){
		if (Manager.Instance.flyingAreaSetting().nowDispResult) {
			GameObject popup = GameObject.Find ("Popup_Result");
			popup.GetComponent<Animator> ().speed = 100;
			Destroy (this.gameObject);
		}
	}
}
