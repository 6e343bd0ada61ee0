/*
 * Shows a coin reward. Start scatters coin sprites and counts the displayed total up to the new
 * balance. Only when the count finishes is the coin added to UserData.coin and close allowed to
 * destroy the parent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InterGetCoinController : MonoBehaviour {

	public GameObject coinObj;
	public Text dispCoin;
	public Text getCoinCount;
	public int coin;
	public bool closeFlg;
	void Start () {
	
		dispCoin.text = UserData.coin.ToString()+ "G";
		getCoinCount.text = coin.ToString()+ "G";
		
		// One sprite per 10 coin, capped at 20: 45 coin gives 4 sprites and 350 gives 20.
		int count = coin / 10;
		if (20 < count) {
			count = 20;
		}
		for (int i=0; i<count ;i++) {
			GameObject coinClone = Tools.Instance.createObject(coinObj,this.transform);
			Hashtable hash = new Hashtable();
			hash.Add("x", Random.Range(-200f, 200.0f));
			hash.Add("y", Random.Range(-200f, 200.0f));
			
			hash.Add("time", 1.5f);
			hash.Add("islocal", true);
			
			hash.Add("easetype",iTween.EaseType.easeOutCirc);
			iTween.MoveTo(coinClone,hash);
			
		}
		
		SoundManager.Instance.PlaySE ("coin_get");
		Hashtable iTweenData = new Hashtable();
		iTweenData.Add ("from", UserData.coin);
		iTweenData.Add ("to", UserData.coin + coin);
		iTweenData.Add ("delay", 0.5f);
		iTweenData.Add ("time", 0.5f);
		// iTween calls these methods by name on this object.
		iTweenData.Add ("onupdate", "coinCountUp");
		iTweenData.Add ("oncomplete", "CompleteHandler");
		iTween.ValueTo(this.gameObject, iTweenData);
		
		
	}
	
	private void coinCountUp(float value)
	{
		// The format "0" shows the tweened float as a whole number.
		dispCoin.text = value.ToString("0") + "G";
	}
	
	private void CompleteHandler()
	{
		UserData.coin += coin;
		closeFlg = true;
	}

	public void close(){
		if (closeFlg) {
			Destroy (gameObject.transform.parent.gameObject);
		}
	}
}
