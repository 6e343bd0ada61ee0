/*
 * Adds addCoin, 1000 by default, to the stored UserData coin total each time Click runs.
 */
using UnityEngine;

public class DebugAddCoin : MonoBehaviour {

	public int addCoin = 1000;

	public void Click () {
		UserData.coin += addCoin;
	}
}
