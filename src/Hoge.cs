/*
 * Logs the text hoge to the Unity console whenever OnClick is called.
 */
using UnityEngine;

public class Hoge : MonoBehaviour {

	public void OnClick () {
		Debug.Log ("hoge");
	}
}
