/*
 * Double-coin purchase button. A click opens a price confirmation unless the purchase is already
 * owned, and ok buys the product. Awake destroys the object as soon as it loads.
 */
using UnityEngine;

public class IAP_DoubleCoinButton : MonoBehaviour
{
	
	public void Awake(){
		Destroy (this.gameObject);
	}
	
	//課金ダイアログの解禁情報を更新する（設定で禁止されている場合に有効になる）
	public void dispSetting(){
		//設定でストアキットの初期化がまだであれば
		if(!InAppPurchaseManager.storeKitInitFlg){
			// The store is initialised if not ready; the button is removed once it is.
			InAppPurchaseManager.Instance.initStore();
		}else{
			Destroy (this.gameObject);
		}
	}
	
	public void OnClick()
	{
		//課金済みならば処理しない
		if(UserData.IAP_DoubleCoin){
			return;
		}
		Manager.Instance.soundManager().PlaySE("click");
		
		// The message shows the product's localized price, and ok buys the same product id.
		StageManager.Instance.createQuestionPopup(
			"購入しますか？",
			"飛んだ後のコイン報酬が、ずっと2倍になります!!" + "\n" +
			"さらにバナーも消えます!!"  + "\n" +
			InAppPurchaseManager.Instance.getProducts("moc.brideto.ikaros.doubleCoin").LocalizedPrice,
			"購入する",
			"キャンセル",
			this.gameObject);
	}

	public void ok(){
		//IAP1種目の購入処理(非消耗型)
		InAppPurchaseManager.Instance.BuyProducts("moc.brideto.ikaros.doubleCoin");
	}
}
