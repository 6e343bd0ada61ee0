/*
 * Handles the tap that makes the running character jump on the flying area, and removes itself
 * once kakkuReady is set. doNomalJump acts only while the status is Run. It applies an upward
 * impulse of strangs × 1.3, switches the status to Jump and grades the take-off position. A
 * take-off between the Lv2 and Lv3 marks adds a further impulse, a star, effects and a darker sky;
 * other ranges only log.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchDispJump : MonoBehaviour {

	private GameObject characterObj;
	private Animator animator;
	private Rigidbody charRigid;

	// Update is called once per frame
	void Update () {
		if (Manager.Instance.flyingAreaSetting().kakkuReady == true) {
			Destroy(gameObject);
		}
	}

	public void doNomalJump() {
		if (Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Run) {
			// The character and its components are found on the first jump and then cached; the
			// Animator sits on the character's first child.
			if (characterObj == null) {
				characterObj = GameObject.Find("Character").transform.GetChild(0).gameObject;
				animator = characterObj.transform.GetChild(0).GetComponent<Animator>();
				charRigid = characterObj.GetComponent<Rigidbody>();
			}
			
			animator.SetBool("NowJump", true);
			// For example, strangs 10 gives an upward impulse of 13.
			charRigid.AddForce(Tools.Instance.getVector(0, Manager.Instance.nowSelectCharacterData.strangs * 1.3f, 0), ForceMode.Impulse);
			// Setting Jump before grading means further taps fail the Run check until the status
			// changes again.
			Manager.Instance.flyingAreaSetting().characterStatus = FlyingAreaSetting.CharacterStatus.Jump;
			jumpPositionCheck();
		}

	}

	void jumpPositionCheck() {
		// The bounds are strict, so a position exactly on a mark matches no range and falls
		// through to the Out log.
		if (Manager.Instance.flyingAreaSetting().fumikiriPositionLv0 < characterObj.transform.position.x 
			&& characterObj.transform.position.x < Manager.Instance.flyingAreaSetting().fumikiriPositionLv1) {
			Debug.Log("Lv1");
		} else if (Manager.Instance.flyingAreaSetting().fumikiriPositionLv1 < characterObj.transform.position.x 
		           && characterObj.transform.position.x < Manager.Instance.flyingAreaSetting().fumikiriPositionLv2) {
			Debug.Log("Lv2");
		} else if (Manager.Instance.flyingAreaSetting().fumikiriPositionLv2 < characterObj.transform.position.x 
		           && characterObj.transform.position.x < Manager.Instance.flyingAreaSetting().fumikiriPositionLv3) {
			// Adds 80% of the current velocity again; a velocity of (10, 5) gives an extra impulse
			// of (8, 4).
			charRigid.AddForce(Tools.Instance.getVector(charRigid.velocity.x * 0.8f, charRigid.velocity.y * 0.8f), ForceMode.Impulse);
			SoundManager.Instance.PlaySE("fire02");

			GameObject popup = Manager.Instance.stageManager().createPopup("bonus");
			popup.transform.Find("BackgroundImage/StarTitleText").GetComponent<Text>().text = "Niceジャンプ!!";
			Manager.Instance.flyingAreaSetting().resultStar += 1;
			Manager.Instance.soundManager().PlaySE ("star");

			GameObject turbo = Tools.Instance.createObject("FlyingAreaObj/Turbo", characterObj.transform);
			turbo.transform.localEulerAngles = Tools.Instance.getVector(0, -90, 0);
			turbo.transform.localPosition = Tools.Instance.getVector(-0.52f, -5.1f, 0);

			Manager.Instance.flyingAreaSetting().skyColorChange(new Color32(75, 75, 75, 255), 0.5f, 5);
			UserData.countUpMailNo(14);
		} else {
			Debug.Log("Out " + characterObj.transform.position.x);
		}

	}

}
