/*
 * Makes the sky follow the character in x and raises the sun with the character's height.
 */
using UnityEngine;

public class Sky : MonoBehaviour {

	Transform charTransform;
	public TaiyouController taiyouController;

	float defultTrainsformY;

	void Update () {
		if (charTransform == null) {
			// Until the flying area is ready, it does nothing. On the first ready frame, it only
			// caches the body transform and the sun's starting y.
			if (Manager.Instance.flyingAreaSetting().nowReady == true) {
				charTransform = GameObject.Find ("body").transform;
				defultTrainsformY = taiyouController.taiyouSet.transform.position.y;
			} else {
				return;
			}
		} else {
			this.transform.position = Tools.Instance.getVector (charTransform.position.x, this.transform.position.y, this.transform.position.z);
			// The sun rises by a tenth of the character's height; e.g. a character y of 500 lifts
			// it 50 above its starting y.
			taiyouController.taiyouSet.transform.position = Tools.Instance.getVector (this.transform.position.x,defultTrainsformY+charTransform.transform.position.y/10, this.transform.position.z );
		}
	}
}
