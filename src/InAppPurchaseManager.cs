/*
 * Handles the single Google Play in-app product, which doubles coin rewards and turns ads off. The
 * static handlers chain through AndroidInAppPurchaseManager events. After billing setup succeeds,
 * product details are requested; once they arrive, any earlier purchase is restored and
 * storeKitInitFlg is set. getProducts and BuyProducts do nothing until that flag is true. A
 * successful purchase goes through UnlockProducts, which sets the UserData flags and updates the
 * UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class InAppPurchaseManager : MonoBehaviour {

	protected static InAppPurchaseManager instance;
	public static InAppPurchaseManager Instance {
		get {
			if (instance == null) {
				instance = (InAppPurchaseManager)FindObjectOfType (typeof(InAppPurchaseManager));
			}
			
			return instance;
		}
	}

	/// <summary>
    /// ストアキットが起動したか
    /// </summary>
    public static bool storeKitInitFlg;

	[HideInInspector]
	public GameObject touchBlock;
	private string[] productIds = { 
		"moc.brideto.ikaros.doubleCoin"
	};

	private Text debugText;
	private static string completeMessage = string.Empty;

	// Use this for initialization
	void Start () {

	}

	public void initStore() {
		// Only clears the ready flag, so getProducts and BuyProducts stay disabled until
		// OnRetrieveProductsFinised succeeds.
		storeKitInitFlg = false;
	}

	/// <summary>
    /// ストア処理完了時
    /// </summary>
    private static void OnBillingConnected(BillingResult result) {
		// Each handler unsubscribes itself first, so a repeated event does not run it again.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		if (result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		}
	
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}

	/// <summary>
    /// 商品ロード処理
    /// </summary>
    private static void OnRetrieveProductsFinised(BillingResult result) {

		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		if (result.isSuccess) {
			UpdateStoreData();
			// The flag is set only after UpdateStoreData, so a found purchase is unlocked before
			// buying is enabled.
			storeKitInitFlg = true;
		}else{
			StageManager.Instance.createMessagePopup("エラー","ストア情報の取得処理に失敗しました","ok");
		}
    }

    /// <summary>
    /// ストアで購入した商品の情報を更新
    /// </summary>
    private static void UpdateStoreData() {
	
		foreach(GoogleProductTemplate tpl in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products) {
			Debug.Log("Loaded product: " + tpl.Title + tpl.SKU);			
		}

		// A purchase found in the inventory is unlocked again, which restores the benefit each
		// time the store data loads successfully.
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("moc.brideto.ikaros.doubleCoin") ){
			Debug.Log("google play restore! : moc.brideto.ikaros.doubleCoin");		
			UnlockProducts("moc.brideto.ikaros.doubleCoin");
		}

    }

	private static void OnProductPurchased(BillingResult result) {
		if(result.isSuccess) {
			
			UnlockProducts(result.purchase.SKU);
			
		} else {
			StageManager.Instance.createMessagePopup("購入失敗","購入処理に失敗しました","ok");
		}
	}
		
	private static void OnProductConsumed(BillingResult result) {
	}
	

	/// <summary>
    /// 価格など商品情報を取得
    /// </summary>
	public GoogleProductTemplate getProducts(string productId){

		if (!storeKitInitFlg) {
			// Returns null until store data has loaded, so callers must handle a null product.
			return null;
		}

		GoogleProductTemplate product = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails (productId);
		return product;
	}

	/// <summary>
    /// 購入した時
    /// </summary>
	public void BuyProducts(string productId) {
		// When the store is not ready, nothing happens, and no blocking popup is created.
		if(!storeKitInitFlg){//失敗
			return;
		}

		touchBlock = StageManager.Instance.createPopup("touchBlock");

		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(productId);
	}
	
	/// <summary>
    /// 復元処理
    /// </summary>
	public void RestorePurchases() {
		touchBlock = StageManager.Instance.createPopup("touchBlock");
	}

	/// <summary>
    /// 購入したアイテムを解放
    /// </summary>
    private static void UnlockProducts(string productId) {
		
        // Any other product ID is ignored.
        if (productId == "moc.brideto.ikaros.doubleCoin") {
            UserData.IAP_DoubleCoin = true;
			UserData.IAP_AdOff = true;
			
			StageManager.Instance.createMessagePopup(completeMessage,"コイン報酬がずっと2倍になりました","ok");

			AdMobManager.Instance.hideBunner();

			GameObject gameObj = GameObject.Find("CoinDouble");
			// GameObject.Find returns null when no active CoinDouble object exists, and in that
			// case the button is not refreshed.
			if(gameObj != null){
				gameObj.GetComponent<IAP_DoubleCoinButton>().dispSetting();
			}
			
        }
    }

} 
