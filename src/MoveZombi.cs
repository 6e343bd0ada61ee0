/*
 * Walks the object along +x at one unit per second and feeds the child animator a Speed_f value
 * that scales with frame time.
 */
using UnityEngine;

public class MoveZombi : MonoBehaviour {

	public float moveSpeed=1.0f;
	void Update () {
		this.transform.position += new Vector3 (1*Time.deltaTime,0, 0);
		this.transform.Find ("SimpleMilitary_Characters").GetComponent<Animator> ().SetFloat ("Speed_f", 100 * Time.deltaTime);
	}
}
