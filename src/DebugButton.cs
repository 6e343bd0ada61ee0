/*
 * When OnClick is received, calls deleteAllStage on the stage manager obtained from Manager.
 */
using UnityEngine;

public class DebugButton : MonoBehaviour {

	void OnClick () {
		Manager.Instance.stageManager ().deleteAllStage ();
	}
}
