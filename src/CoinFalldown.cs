/*
 * Moves a spawned coin to 60 units above the target's y over one second with iTween, then destroys
 * it from the named oncomplete callback.
 */
using UnityEngine;
using System.Collections;

public class CoinFalldown : MonoBehaviour {

	public GameObject coinTarget;

	// Use this for initialization
	void Start () {
		Hashtable hash = new Hashtable();
		hash.Add("y", coinTarget.transform.position.y + 60);
		
		hash.Add("time", 1.0f);
		hash.Add("oncomplete", "CompleteHandler");
		iTween.MoveTo(gameObject, hash);
	}

	private void CompleteHandler() {
		Destroy (gameObject);
	}
}
