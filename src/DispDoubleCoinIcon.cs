/*
 * On a results coin Text, doubles the shown result coins for buyers of the double-coin purchase
 * and credits the extra coins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DispDoubleCoinIcon : MonoBehaviour {

	bool doOnes;

	Text resultCoinText;
	int coinCount;

	void Start()
	{
		if(!UserData.IAP_DoubleCoin)//決済していなければ
		{
			return;
		}
		doubleCoin(Manager.Instance.flyingAreaSetting().resultCoin);
	}

	public void doubleCoin(int coinCount)
	{
		this.coinCount = coinCount;
		Tools.Instance.createObject("FlyingAreaObj/DoubleCoinImage",transform);
		resultCoinText = GetComponent<Text>();
		// After a 0.9 second delay the display counts from coinCount to twice that over one
		// second, shown rounded by ValueChange.
		Hashtable hash = new Hashtable();
        hash.Add("from", coinCount);
        hash.Add("to", coinCount*2);
        hash.Add("delay",0.9f);
        hash.Add("time", 1f);
        hash.Add("onupdatetarget", this.gameObject);
		hash.Add("onupdate", "ValueChange");
		hash.Add("oncomplete", "Complete");
        iTween.ValueTo(gameObject, hash);
	}

	void ValueChange(float value)
	{
		resultCoinText.text = value.ToString("0");
	}
	void Complete()
	{
		// Adds coinCount once more when the tween completes, so 50 result coins shows 100 and
		// credits the extra 50.
		UserData.coin += coinCount;
	}
}
