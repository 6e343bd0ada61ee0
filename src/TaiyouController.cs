/*
 * Sets up the sky objects at Start. The afternoon, sunset or night object is turned on for the
 * matching time of day, and morning turns on none. With rain or thunder rain, taiyouSet is hidden
 * whatever the time.
 */
using UnityEngine;

public class TaiyouController : MonoBehaviour {

	public GameObject taiyouSet;
	public GameObject afternoon;
	public GameObject sunset;
	public GameObject night;

	// Use this for initialization
	void Start () {
		if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Morning) {
			
		} else if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Afternoon) {
			afternoon.SetActive(true);
		} else if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Sunset) {
			sunset.SetActive(true);
		} else if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Night) {
			night.SetActive(true);
		}

		// This check runs after the time-of-day branch and does not depend on it.
		if (UserData.lastWether == (int)FlyingAreaSetting.Wether.Rainy || UserData.lastWether == (int)FlyingAreaSetting.Wether.ThunderRainy) {
			taiyouSet.SetActive(false);
		}
	}
}
