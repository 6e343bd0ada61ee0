/*
 * Keeps this object's x locked to the object named "body" each frame; y and z stay as they are.
 */
using UnityEngine;


public class Move : MonoBehaviour {
	private GameObject body;
	private Vector3 posi;
	void Update () {
		if (body==null) {
			body = GameObject.Find ("body");
		}
		posi.x = body.transform.position.x;
		posi.y = this.transform.position.y;
		posi.z = this.transform.position.z;
		this.transform.position = posi;
	}
}
