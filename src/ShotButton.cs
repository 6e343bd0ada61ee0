/*
 * Fires a missile from the character when shots remain.
 */
using UnityEngine;

public class ShotButton : MonoBehaviour {

	public GameObject bulletObj;

	public void OnClick(){
		// Clicks are ignored while touch is blocked or kakkuReady is false. A shot also needs a
		// positive shotCount and Nomal character mode.
		if (Manager.Instance.flyingAreaSetting().nowTouchBlockFlg || Manager.Instance.flyingAreaSetting().kakkuReady==false) {
			return;
		}
		if (0 < Manager.Instance.flyingAreaSetting().shotCount && Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Nomal) {
			Manager.Instance.soundManager ().PlaySE ("heli_missile");
			// The bullet is created under the button, then moved onto the character body at its
			// origin. It takes the button parent's rotation plus 90 degrees in z, and its start
			// speed is the character's x velocity over 100; e.g. 300 gives 3.
			GameObject newBullet = Tools.Instance.createObject (bulletObj,this.transform);
			newBullet.transform.SetParent (Manager.Instance.flyingAreaSetting().characterBody.transform);
			newBullet.transform.localPosition=Vector3.zero;
			newBullet.transform.eulerAngles = this.transform.parent.eulerAngles+Tools.Instance.getVector(0,0,90);
			newBullet.GetComponent<GimicHandganBullet> ().startSpeed = Manager.Instance.flyingAreaSetting().charRigidbody.velocity.x /100;
			Manager.Instance.flyingAreaSetting().shotCount -= 1;
			// The button removes itself once the last shot is used.
			if (Manager.Instance.flyingAreaSetting().shotCount <= 0) {
				Destroy (this.gameObject);
			}
		}
	}
}
