/*
 * Freezes this object's Animator by setting its speed to 0, and destroys any child named
 * TouchDisp.
 */
using UnityEngine;

public class AnimeStop : MonoBehaviour {

	public void animeStop() {
		transform.GetComponent<Animator> ().speed = 0;
		Transform tap = transform.Find ("TouchDisp");
		if (tap != null) {
			Destroy (tap.gameObject);
		}
	}
}
