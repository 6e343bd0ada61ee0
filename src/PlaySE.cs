/*
 * Plays the "gg2" sound effect once when the object starts.
 */
using UnityEngine;

public class PlaySE : MonoBehaviour {


	void Start(){
		SoundManager.Instance.PlaySE ("gg2");
	}
}
