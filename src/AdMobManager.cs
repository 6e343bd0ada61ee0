/*
 * Loads and shows Google Mobile Ads banner and interstitial ads unless the ad-off purchase flag is
 * set. Start requests both ads. ShowInterstitial shows the interstitial at most once every 120
 * seconds, based on a saved timestamp. Closing it awards 10 to 29 coins through a popup and loads
 * a fresh interstitial.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour {

	private InterstitialAd interstitial;	
	private AdRequest request;

	public string Android_Banner;
	public string Android_Interstitial;
	public string ios_Banner;
	public string ios_Interstitial;

	BannerView bannerView;

	bool bannerLoaded; 

	protected static AdMobManager instance;
	public static AdMobManager Instance {
		get {
			if (instance == null) {
				instance = (AdMobManager)FindObjectOfType (typeof(AdMobManager));
			}
			return instance;
		}
	}

	// Use this for initialization
	void Start () {
		if (UserData.IAP_AdOff) {
			return;
		}

		RequestInterstitial();
		RequestBanner();
	}
	
	public void RequestBanner() {
		// Only the Android unit IDs are read; the iOS fields are not used in this class.
		string adUnitId = Android_Banner;
		
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder().Build();
		
		// Load the banner with the request.
		bannerView.LoadAd(request);

		// Set as soon as LoadAd is called, not when loading completes, so ShowBunner and
		// hideBunner act on any banner that has been created.
		bannerLoaded = true;
	}

	private void RequestInterstitial(){

		string adUnitId = Android_Interstitial;

		interstitial = new InterstitialAd(adUnitId);
		request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		interstitial.AdClosed += HandleAdClosed;
	}

	public void ShowInterstitial(){
		
		if (UserData.IAP_AdOff) {
			return;
		}

		DateTime lastAdTime = Tools.Instance.createDateTimeFormat(UserData.loadInterTime());
		DateTime dt = DateTime.Now;
		TimeSpan ts = dt - lastAdTime;

		// Example: last shown at 12:00:00 and now 12:01:30 gives 90 seconds, so nothing is shown.
		if (ts.TotalSeconds < 120) {
			return;
		}

		if (interstitial.IsLoaded()) {
			interstitial.Show();
			// The time is saved only when an ad was actually shown, in the yyyyMMddHHmmss form
			// that loadInterTime later returns for parsing.
			UserData.saveInterTime(dt.ToString("yyyyMMddHHmmss"));
		}
	}

	public void ShowBunner(){

		if (UserData.IAP_AdOff) {
			return;
		}

		if (bannerLoaded) {
			bannerView.Show ();
		}

	}
	
	
	public void hideBunner(){

		if (UserData.IAP_AdOff) {
			return;
		}

		if (bannerLoaded) {
			bannerView.Hide ();
		}

	}

	//広告閉じた時
	private void HandleAdClosed(object sender, EventArgs e){
		// Random.Range with int arguments excludes the maximum, so the reward is 10 to 29.
		int coin = UnityEngine.Random.Range(10, 30);
		GameObject popup = Manager.Instance.stageManager().createPopup("interGetCoin");
		popup.transform.Find("InterGetCoinController").GetComponent<InterGetCoinController>().coin = coin;

		// The closed interstitial is destroyed and a new one requested, so the next
		// ShowInterstitial has a fresh ad.
		interstitial.Destroy();
		RequestInterstitial();
	}

}
