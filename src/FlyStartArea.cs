/*
 * Checks the tag of colliders entering its trigger and takes no action on a match.
 */
using UnityEngine;

public class FlyStartArea : MonoBehaviour {

	void OnTriggerEnter ( Collider col ) {
		
		if (col.gameObject.tag == "Caractor") {
		}
	}
}
