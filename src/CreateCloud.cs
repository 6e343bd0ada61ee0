/*
 * Scatters createCount clouds as children on Awake, each from a random prefab in clouds; a
 * fractional count rounds up, so 2.5 gives three.
 */
using UnityEngine;

public class CreateCloud : MonoBehaviour
{
	public float createCount;
	public float xSpan;
	public float xRandom;
	public float yRandom;
	public float scaleRandom = 0.1f;
	public GameObject[] clouds;

	void Awake()
	{
		for(int i = 0 ; createCount > i ; i++)
		{
			GameObject cloudObj = Tools.Instance.createObject(clouds[UnityEngine.Random.Range(0,clouds.Length)],gameObject.transform);
			// Clouds step right by xSpan, jittered up to xRandom and yRandom either way;
			// scaleRandom 0.1 scales each between 0.9 and 1.1.
			cloudObj.transform.localPosition = new Vector3((xSpan*i)+(UnityEngine.Random.Range(xRandom,-xRandom)),UnityEngine.Random.Range(yRandom,-yRandom),0);
			float cloudScale = UnityEngine.Random.Range(1-scaleRandom,1+scaleRandom);
			cloudObj.transform.localScale = new Vector3(cloudObj.transform.localScale.x * cloudScale,cloudObj.transform.localScale.y*cloudScale,0);
		}
	}
}
