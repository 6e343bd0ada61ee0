using UnityEngine;

public class Jump : MonoBehaviour {

	public GameObject obj1;
	public GameObject obj2;
	public float power = 10;

	void OnClick () {
		// Falls back to the object named "body". Its parent must carry the Rigidbody.
		if (obj1 == null) {
			obj1 = GameObject.Find ("body");
		}
		// In any other status the click does nothing, so a jump already in the air cannot be
		// repeated.
		if (Manager.Instance.flyingAreaSetting ().characterStatus == FlyingAreaSetting.CharacterStatus.TouchFumikiridai) {
			doFumikiridaiJump ();
		} else if (Manager.Instance.flyingAreaSetting ().characterStatus == FlyingAreaSetting.CharacterStatus.Run) {
			doNomalJump ();
		}
	}

	public void doNomalJump() {
		obj1.GetComponent<Animator>().SetBool("NowJump",true);
		//程度上利き上がり速度
		obj1.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0,Manager.Instance.nowSelectCharacterData.strangs,0),ForceMode.Impulse);
		Manager.Instance.flyingAreaSetting ().characterStatus = FlyingAreaSetting.CharacterStatus.Jump;
	}

	public void doFumikiridaiJump() {
		obj1.GetComponent<Animator>().SetBool("NowJump",true);
		// Turns the run speed into lift: velocity x of 8 gives an upward impulse of 8 after the
		// body is stopped. This path leaves the status unchanged.
		float movePow = obj1.transform.parent.gameObject.GetComponent<Rigidbody>().velocity.x;
		obj1.transform.parent.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		obj1.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(10,movePow,0),ForceMode.Impulse);
	}
}
