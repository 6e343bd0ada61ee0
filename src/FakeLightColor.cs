/*
 * Decides at start whether a decorative light stays, then gives it a random texture from the
 * enabled colours. Lights are destroyed in the morning and afternoon and kept only with some
 * chance at sunset or night.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FakeLightColor : MonoBehaviour
{
	const string WHITE_NAME = "white";
	const string BLUE_NAME = "blue";
	const string YELLOW_NAME = "yellow";
	const string ORANGE_NAME = "orange";
	public bool white = false;
	public bool blue = false;
	public bool yellow = false;
	public bool orange = false;
	public Texture whiteLight;
	public Texture blueLight;
	public Texture yellowLight;
	public Texture orangeLight;
	public int switchOnPointSunset = 5;
	public int switchOnPointNight = 30;

	void Start () {
		// Random.Range(0,100) yields 0 to 99, and the light survives when the roll is at most the
		// threshold. So the default Sunset threshold of 5 keeps 6 rolls in 100, and Night 30 keeps
		// 31.
		if (Manager.Instance.flyingAreaSetting ().dayTime == FlyingAreaSetting.DayTime.Morning ||
			Manager.Instance.flyingAreaSetting ().dayTime == FlyingAreaSetting.DayTime.Afternoon ||
			(Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Sunset && switchOnPointSunset < Random.Range( 0 , 100)) ||
			(Manager.Instance.flyingAreaSetting ().dayTime == FlyingAreaSetting.DayTime.Night &&switchOnPointNight < Random.Range( 0 , 100) )) {
			Destroy (gameObject);
			return;
		}

		List<string> lightKindNameList = new List<string> ();
		if (white) {
			lightKindNameList.Add (WHITE_NAME);
		}
		if (blue) {
			lightKindNameList.Add (BLUE_NAME);
		}
		if (yellow) {
			lightKindNameList.Add (YELLOW_NAME);
		}
		if (orange) {
			lightKindNameList.Add (ORANGE_NAME);
		}

		var light = GetComponent<RawImage> ();
		// The index is drawn from the list's count, so at least one colour flag must be set.
		switch( lightKindNameList[ Random.Range( 0 , lightKindNameList.Count ) ] ){
		case WHITE_NAME:
			light.texture = whiteLight;
			break;
		case BLUE_NAME:
			light.texture = blueLight;
			break;
		case YELLOW_NAME:
			light.texture = yellowLight;
			break;
		case ORANGE_NAME:
			light.texture = orangeLight;
			break;
		}
	}
}
