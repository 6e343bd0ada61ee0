/*
 * Adds a component whose Update is empty, so it has no per-frame behavior.
 */
using UnityEngine;

public class BossScouterYajirushi : MonoBehaviour {

	void Update () {
	}
}
