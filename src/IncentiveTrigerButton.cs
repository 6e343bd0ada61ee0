/*
 * Opens the interGetCoin popup, gives its controller this button's coin amount, and then destroys
 * the button.
 */
using UnityEngine;

public class IncentiveTrigerButton : MonoBehaviour {
	public int coin;
	
	public void OnClick()
	{
		GameObject createObject = Manager.Instance.stageManager().createPopup("interGetCoin");
		createObject.transform.Find("InterGetCoinController").GetComponent<InterGetCoinController>().coin = this.coin;
		Destroy(this.gameObject);
	}
}
