/*
 * Keeps this object on top of the Rigidbody named Cube at a fixed vertical offset, and pushes Cube
 * with an impulse of (x, power, 0) on each left mouse press.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    private Rigidbody charRigid;  
    private GameObject body;
 	private Vector3 posi;
	private float posiY;
 	public float power = 10;
	public float x = 1;
	
    void Start()
    {
        //Rigidbodyを取得  
        charRigid = GameObject.Find("Cube").GetComponent<Rigidbody>();
		body = GameObject.Find("Cube");
		// The offset is measured once at Start: if this object is at y 5 and Cube is at y 2, the
		// object stays 3 above Cube.
		posiY = this.transform.position.y - GameObject.Find("Cube").transform.position.y;
    }

    void Update()
    {
        //クリックされたら上方向に力を与える  
        if (Input.GetMouseButtonDown(0)) 
        {
			charRigid.AddForce (new Vector3 (x, power, 0), ForceMode.Impulse);
		}
		//位置を合わせる
		posi.x = body.transform.position.x;
		posi.y = body.transform.position.y + posiY;
		// Z comes from this object's own position, so only x and y follow Cube.
		posi.z = this.transform.position.z;
		this.transform.position = posi;
    }
}
