/*
 * Sets the Animator bool NowCarClashWait to true on this object when charStatusCarClashWait is
 * called.
 */
using UnityEngine;

public class CharAnimeChange : MonoBehaviour {

	public void charStatusCarClashWait() {
		this.GetComponent<Animator>().SetBool("NowCarClashWait",true);
	}
}
