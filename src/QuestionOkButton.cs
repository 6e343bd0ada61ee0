/*
 * Sends "ok" to callBackObj, plays the click sound, then destroys its grandparent object.
 */
using UnityEngine;

public class QuestionOkButton : MonoBehaviour {

	public GameObject callBackObj;

	public void OnClick(){
		callBackObj.SendMessage ("ok");

		Manager.Instance.soundManager ().PlaySE ("click");

		GameObject.Destroy (transform.parent.parent.gameObject);
	}
}
