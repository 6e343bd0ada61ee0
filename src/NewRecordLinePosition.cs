/*
 * Draws the record-height marker, starting at the selected character's best height times ten, and
 * destroys it when there is no record yet.
 */
using UnityEngine;

public class NewRecordLinePosition : MonoBehaviour {

	Vector3 priVector = new Vector3();
	GameObject charObj;
	float newRecordLine;

	/// <summary>
	/// Reuses one Vector3 field to build the returned position; since Vector3 is a struct, the
	/// caller gets a copy.
	/// </summary>
	Vector3 getVector(float x,float y,float z){
		priVector.x = x;
		priVector.y = y;
		priVector.z = z;
		return priVector;
	}

	void Start(){
		if (Manager.Instance.nowSelectCharacterData.best_height == 0) {
			Destroy (gameObject);
		}
		gameObject.transform.position =new Vector3(0,Manager.Instance.nowSelectCharacterData.best_height*10,0) ;
		newRecordLine = Manager.Instance.nowSelectCharacterData.best_height * 10;
	}

	/// <summary>
	/// Once the flying area is ready, the marker follows the character in x and z. Its y only rises
	/// when the character climbs above the current line, so it tracks the new record and never
	/// drops back.
	/// </summary>
	void Update () {
		if (Manager.Instance.flyingAreaSetting().nowReady) {
			if (charObj == null) {
				charObj = GameObject.Find ("Character").transform.GetChild(0).gameObject;
			}
			if (newRecordLine< charObj.transform.position.y) {
				newRecordLine = charObj.transform.position.y;
				gameObject.transform.position = getVector (charObj.transform.position.x, charObj.transform.position.y, charObj.transform.position.z);
			} else {
				gameObject.transform.position = getVector (charObj.transform.position.x, gameObject.transform.position.y, charObj.transform.position.z);
			}

		}
	}
}
