/*
 * Lets callers destroy this object or freeze its Animator.
 */
using UnityEngine;

public class ComboDestory : MonoBehaviour {
	public void comboDestory()
	{
		Destroy(this.gameObject);
	}
	public void Stop()
	{
		GetComponent<Animator>().speed = 0;
	}
}
