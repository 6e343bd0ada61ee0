using UnityEngine;


/// <summary>
/// Keeps this object's Y and Z and follows the X of the object named "body".
/// </summary>
public class Move : MonoBehaviour {
	private GameObject obj;
	private Vector3 posi;
	void Update () {
		if (obj==null) {
			obj = GameObject.Find ("body");
		}
		posi.x = obj.transform.position.x;
		posi.y = this.transform.position.y;
		posi.z = this.transform.position.z;
		this.transform.position = posi;
	}
}
