/*
 * Scatters star sprites under this transform at Start, based on the flight area's time of day and
 * the last weather. Morning and afternoon get no stars. Sunset gets 80 small stars. Night gets
 * 150, or 100 with rain or thunder rain. Each case uses two layers, and the upper layer starts at
 * y 30.
 */
using UnityEngine;

public class SkyStarCreate : MonoBehaviour {

	public GameObject starObj;

	// Use this for initialization
	void Start () {
		if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Morning) {

		} else if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Afternoon) {

		} else if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Sunset) {
			for (int i=0; i<30; i++) {
				createStar(0, 73, 0, 80, 0.5f, 1);
			}

			for (int i=0; i<50; i++) {
				createStar(0, 73, 30, 80, 0.5f, 1);
			}
		} else if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Night) {
			// Rainy nights use fewer and larger stars in the lower layer: 50 at scale 1 to 3,
			// instead of 100 at scale 1 to 2.
			if (UserData.lastWether == (int)FlyingAreaSetting.Wether.Rainy || UserData.lastWether == (int)FlyingAreaSetting.Wether.ThunderRainy) {
				for (int i=0; i<50; i++) {
					createStar(0, 73, 0, 80, 1, 3);
				}
				
				for (int i=0; i<50; i++) {
					createStar(0, 73, 30, 80, 2, 3);
				}
			}

			else {
				for (int i=0; i<100; i++) {
					createStar(0, 73, -20, 80, 1, 2);
				}
				
				for (int i=0; i<50; i++) {
					createStar(0, 73, 30, 80, 2, 3);
				}
			}

		}
	}

	/// <summary>
	/// Each star gets one random uniform scale and a random position within the x and y ranges at z
	/// 0.
	/// </summary>
	private void createStar(float minX, float maxX, float minY, float maxY, float scaleMin, float scaleMax) {
		GameObject star = Tools.Instance.createObject(starObj, transform);
		star.transform.localPosition = Tools.Instance.getVector(Random.Range(minX, maxX), Random.Range(minY, maxY), 0);
		float scale = Random.Range(scaleMin, scaleMax);
		star.transform.localScale = Tools.Instance.getVector(scale, scale, scale);
	}


}
