/*
 * While limitFlg is false, spawns a falling coin every 0.1 s at a random horizontal offset within
 * ±10, for 0.5 s. It then stops, resets both timers and shows the speech bubble.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateGachaCoin : MonoBehaviour {

	public GameObject coin;
	public GameObject coinTarget;
	public GameObject fukidashi;

	private float time = 0.5f;
	public bool limitFlg = true;

	private float span = 0.1f;

	// Update is called once per frame
	void Update () {
		// Setting limitFlg to false from outside starts a burst; the burst sets it back to true,
		// so each burst runs once.
		if (!limitFlg) {
			time -= Time.deltaTime;
			span -= Time.deltaTime;

			if (span < 0) {
				GameObject newCoin = Tools.Instance.createObject(coin, transform);
				newCoin.transform.position -= Tools.Instance.getVector(Random.Range(-10f, 10f), 0);
				newCoin.GetComponent <CoinFalldown>().coinTarget = coinTarget;
				span = 0.1f;
			}

			if (time < 0) {
				limitFlg = true;
				time = 0.5f;
				span = 0.1f;
				
				fukidashi.SetActive(true);
				fukidashi.transform.Find("Text").GetComponent <Text>().text = "何がでっかなー？";
			}
		}
	}
}
