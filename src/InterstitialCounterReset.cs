/*
 * Sets UserData.interFrequencyCount to 0 when this object starts.
 */
using UnityEngine;

public class InterstitialCounterReset : MonoBehaviour {

	void Start () {
		UserData.interFrequencyCount = 0;
	}
}
