/*
 * After pickUpCarStop is called, waits half a second before the car picks up the character.
 */
using UnityEngine;

public class PickUpCarStop : MonoBehaviour {

	Animator animetor;
	float waitTIme=0.5f;
	bool pickUpCarStopWait=false;

	public void pickUpCarStop(){
		this.pickUpCarStopWait = true;
	}

	void Start(){
		this.animetor = this.GetComponent<Animator> ();
	}

	/// <summary>
	/// When the wait ends, it hides the character body and the "shadow" object, fires the
	/// pickupchar trigger and clears the flag. The overshoot is added to restartTimer doubled;
	/// waitTIme is then just below zero, e.g. -0.02 adds -0.04.
	/// </summary>
	void Update () {
		if (this.pickUpCarStopWait) {
			this.waitTIme -= Time.deltaTime;
			if (this.waitTIme < 0) {
				Manager.Instance.flyingAreaSetting ().characterBody.SetActive (false);
				Manager.Instance.flyingAreaSetting().restartTimer += this.waitTIme *2;
				GameObject.Find ("shadow").SetActive (false);
				this.animetor.SetTrigger ("pickupchar");
				this.pickUpCarStopWait = false;
			}
		}
	}
}
