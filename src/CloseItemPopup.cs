/*
 * Closes a popup by destroying the parent of the button that holds this script.
 */
using UnityEngine;

public class CloseItemPopup : MonoBehaviour {

	//親オブジェクトを削除
	private void OnClick() {
		Destroy (transform.parent.gameObject);	
	}
}
