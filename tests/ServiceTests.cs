/*
 * Exercises sharing, incentive coins, Facebook posts, ads and leaderboards through the test
 * harness. Each test boots the game with Play.Boot and advances frames or seconds with Driver. It
 * then checks saved values in UserData or PlayerPrefs, the requests recorded by the platform
 * fakes, and the popups placed under the manager's UI container. The static helpers build a
 * flying-area setting with a known distance, read the newest coin popup's amount, look up the
 * player's best board score, and make a share host carrying a coin marker.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
	/// <summary>
	/// Every share message is expected to end with this suffix, one newline-separated line per
	/// store platform; Facebook posts add a support line after it.
	/// </summary>
	const string Urls = "\n[iOS] https://example.com/store/ios\n[Android] https://example.com/store/android";
	/// <summary>
	/// Board id the ranking tests report to and read back; the height board is read by its own id
	/// in BoardsGetSavedBestsAtSignIn.
	/// </summary>
	const string Board = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// LINQ Last throws when no InterGetCoinController sits under the UI container, so callers use
	/// this only after an action that should have paid coins.
	/// </summary>
	static int Coin()
	{
		return Manager.Instance.UiContainer.GetComponentsInChildren<InterGetCoinController>().Last().coin;
	}

	/// <summary>
	/// The distance of 1234.5 reappears verbatim in result-share messages; disabling the component
	/// keeps its per-frame callbacks from running during the test.
	/// </summary>
	static FlyingAreaSetting Fas()
	{
		FlyingAreaSetting f = new GameObject("FlyingArea").AddComponent<FlyingAreaSetting>();
		f.enabled = false;
		f.resultDistance = 1234.5f;
		Manager.Instance.resetFlyingAreaSetting(f);
		return f;
	}

	static long? Best(string board)
	{
		// The null-conditional yields null rather than throwing when the player has no score on
		// the board yet.
		return SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(board).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL)?.LongScore;
	}

	static GameObject WithCoin()
	{
		GameObject b = new GameObject("Share");
		// The child named coin lets a test see whether a TweetButton removes this marker once the
		// incentive is used.
		new GameObject("coin").transform.SetParent(b.transform);
		return b;
	}

	[Fact]
	public void ShareStartsTheHourlyIncentive()
	{
		Play.Boot();
		Manager m = Manager.Instance;
		GameObject b = WithCoin();
		TweetButton t = b.AddComponent<TweetButton>();
		// Two frames let the button's start-up logic run; with the incentive still open the coin
		// marker stays.
		Driver.Step(2);
		Assert.NotNull(b.transform.Find("coin"));
		t.OnClickNomalShare();
		Assert.Equal("1", PlayerPrefs.GetString("shareIncentive"));
		string time = UserData.loadShareTime();
		// The stored time parses to between 59 and 60 minutes from now, the next time the
		// incentive opens.
		Assert.InRange(Tools.Instance.createDateTimeFormat(time), DateTime.Now.AddMinutes(59), DateTime.Now.AddHours(1));
		AndroidSocialGate.Share s = AndroidSocialGate.Instance.Shares.Single();
		Assert.Equal("記録をシェア!!", s.Caption);
		Assert.Equal(m.shareValue + Urls, s.Message);
		Assert.NotNull(s.Image);
		Assert.Same(m.shareImage, s.Image);

		// Marks the incentive as used, so the result share below can be checked not to restart the
		// timer or the flag.
		UserData.shareIncentive = Consts.ShareIncentiveStatus.NotReady;
		Fas();
		t.OnClickResultShare();
		// One frame lets the result share capture the screen, whose size the attached image must
		// match.
		Driver.Step();
		s = AndroidSocialGate.Instance.Shares.Last();
		Assert.Equal(m.shareResultValue1 + "1234.5" + m.shareResultValue2 + Urls, s.Message);
		Assert.Equal(Screen.width, s.Image.width);
		Assert.Equal(Screen.height, s.Image.height);
		Assert.Equal(Consts.ShareIncentiveStatus.NotReady, UserData.shareIncentive);
		Assert.Equal(time, UserData.loadShareTime());

		// A fresh button now finds the incentive used and removes its coin marker within two
		// frames.
		b = WithCoin();
		b.AddComponent<TweetButton>();
		Driver.Step(2);
		Assert.Null(b.transform.Find("coin"));
	}

	[Fact]
	public void IncentiveButtonPaysItsCoin()
	{
		Play.Boot();
		// The popup prefab's references are wired by hand so the popup the button spawns can
		// animate and fill its texts.
		Transform c = Play.Prefab("Popup_InterGetCoin").transform.Find("InterGetCoinController");
		InterGetCoinController ctl = c.GetComponent<InterGetCoinController>();
		ctl.coinObj = Play.Prefab("Coin");
		ctl.dispCoin = c.Find("DispCoin").GetComponent<Text>();
		ctl.getCoinCount = c.Find("GetCoin").GetComponent<Text>();
		// A balance of 1000 plus the button's 150 gives the 1150 checked after the popup's 1.5
		// seconds of counting.
		UserData.coin = 1000;
		IncentiveTrigerButton b = new GameObject("Popup_IncentiveTriger").AddComponent<IncentiveTrigerButton>();
		b.coin = 150;
		b.OnClick();
		Driver.Step();
		// Unity's overloaded equality reports a destroyed component as null, so this checks that
		// the trigger button removed itself.
		Assert.True(b == null);
		Assert.Equal(150, Coin());
		Driver.Run(1.5f);
		Assert.Equal(1150, UserData.coin);
		Assert.Equal("1150G", Play.Text(Play.Ui("Popup_InterGetCoin"), "InterGetCoinController/DispCoin"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void FacebookPostPaysByTraining()
	{
		Play.Boot();
		Manager m = Manager.Instance;
		FacebookButton fb = new GameObject("Facebook").AddComponent<FacebookButton>();
		fb.OnClickNomalShare();
		Assert.Equal(m.shareValue + Urls + "\n[Support] https://example.com/support", IOSSocialManager.instance.FacebookPosts.Last());
		Assert.InRange(Coin(), 98, 121);
		Assert.Equal(1, UserData.totalFacebookCount);
		Assert.NotNull(Play.Ui("Popup_AchievementUnlock"));
		Assert.Equal(Consts.AchievmentStatusType.Clear, UserData.loadAchivementStatus("moc.brideto.achiv.facebook"));

		// Training levels 5, 3 and 2 for character 1 raise the result-post payout, which the test
		// only bounds to 154..205.
		UserData.saveTrainingLv(1, 1, 5);
		UserData.saveTrainingLv(1, 2, 3);
		UserData.saveTrainingLv(1, 3, 2);
		Fas();
		fb.OnClickResultShare();
		Assert.StartsWith(m.shareResultValue1 + "1234.5", IOSSocialManager.instance.FacebookPosts.Last());
		Assert.InRange(Coin(), 154, 205);

		int popups = m.UiContainer.transform.childCount;
		// A failed post result must show a native failure popup, still count toward the Facebook
		// total, and add no coin popup.
		fb.SendMessage("HandleOnFacebookPostResult", new ISN_Result(false));
		IOSNativePopUpManager.Message msg = IOSNativePopUpManager.instance.Shown.Single();
		Assert.Equal("Facebook投稿 投稿失敗", msg.Title + " " + msg.Text);
		Assert.Equal(2, UserData.totalFacebookCount);
		Assert.Equal(popups, m.UiContainer.transform.childCount);
	}

	[Fact]
	public void InterstitialPaysAndWaits120s()
	{
		Play.Boot();
		AdMobManager ads = AdMobManager.Instance;
		BannerView banner = BannerView.Created.Single();
		Assert.Equal("ca-app-pub-3940256099942544/6300978111", banner.AdUnitId);
		Assert.Equal(AdPosition.Bottom, banner.Position);
		ads.hideBunner();
		Assert.False(banner.IsShown);
		ads.ShowBunner();
		Assert.True(banner.IsShown);
		InterstitialAd first = InterstitialAd.Created.Single();
		Assert.Equal("ca-app-pub-3940256099942544/1033173712", first.AdUnitId);

		// The first interstitial pays a coin popup, destroys the shown ad, loads a replacement and
		// stores the show time as now.
		ads.ShowInterstitial();
		Assert.Equal(1, InterstitialAd.ShownCount);
		Assert.InRange(Coin(), 10, 29);
		Assert.True(first.IsDestroyed);
		Assert.True(InterstitialAd.Created.Last().IsLoaded());
		Assert.InRange(Tools.Instance.createDateTimeFormat(UserData.loadInterTime()), DateTime.Now.AddSeconds(-2), DateTime.Now);
		// A second call within two minutes of the stored time shows nothing.
		ads.ShowInterstitial();
		Assert.Equal(1, InterstitialAd.ShownCount);
		// Backdating the stored time by 121 seconds puts it past the 120-second wait, so the next
		// call shows again.
		UserData.saveInterTime(DateTime.Now.AddSeconds(-121).ToString("yyyyMMddHHmmss"));
		ads.ShowInterstitial();
		Assert.Equal(2, InterstitialAd.ShownCount);

		// With ads bought off, a reboot creates no banner or interstitial, and the ad calls must
		// not log errors.
		UserData.IAP_AdOff = true;
		Play.Boot(false);
		AdMobManager.Instance.ShowInterstitial();
		AdMobManager.Instance.ShowBunner();
		AdMobManager.Instance.hideBunner();
		Assert.Empty(BannerView.Created);
		Assert.Empty(InterstitialAd.Created);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void RankIsReadFromTheBoard()
	{
		Play.Boot();
		RankingUtility r = RankingUtility.Instance;
		Assert.Null(r.currentPlayerScore);
		Assert.Equal(-1, r.rankNo);
		// The score is reported before sign-in; after Auth the utility holds it and rank 1.
		r.ReportScore(1500, Board);
		r.Auth();
		Assert.Equal(1500, r.currentPlayerScore.LongScore);
		Assert.Equal(1, r.rankNo);
		new GameObject("Ranking").AddComponent<OpenRankingButton>().OnClick();
		Assert.Equal(Board, SA_Singleton<GooglePlayManager>.instance.ShownLeaderBoardIds.Single());
	}

	[Fact]
	public void BoardsGetSavedBestsAtSignIn()
	{
		Play.Boot();
		// Lets sign-in finish before the sample scorer adds two points and submits them.
		Driver.Run(3.5f);
		Sample s = new GameObject("Sample").AddComponent<Sample>();
		s.OnAddScore();
		s.OnAddScore();
		Assert.Equal(2, PlayerPrefs.GetInt("score_data"));
		s.OnSubmitScore();
		Assert.Equal(2L, Best(Board));

		// After the reboot the boards stay empty for 2.5 seconds, then hold this saved distance of
		// 1234.5 posted as 1234 and the height 56.
		PlayerPrefs.SetString("UserCharacterData_1", "1,0,0,0,0,0,0,1234.5,56");
		Play.Boot(false);
		Driver.Run(2.5f);
		Assert.Null(Best(Board));
		Driver.Run(1);
		Assert.Equal(1234L, Best(Board));
		Assert.Equal(56L, Best("YOUR_HEIGHT_LEADERBOARD_ID"));
	}

	[Fact]
	public void RankingButtonFollowsAuth()
	{
		Play.Boot();
		GameObject on = new GameObject("On"), off = new GameObject("Off");
		GameObject h = new GameObject("HeroCenter");
		// AddComponent on an inactive object defers its setup until activation, so the on and off
		// targets are assigned first.
		h.SetActive(false);
		HeroCenterController c = h.AddComponent<HeroCenterController>();
		c.rankingOnObj = on;
		c.rankingOffObj = off;
		h.SetActive(true);
		Assert.True(on.activeSelf);
		Assert.False(off.activeSelf);
		h.SendMessage("OnAuthFinished", new ISN_Result(false));
		Assert.False(on.activeSelf);
		Assert.True(off.activeSelf);
		// A retry signs in again, logging a second GameCenterManager line.
		c.authRetry();
		Assert.True(on.activeSelf);
		Assert.Equal(2, Driver.Log.Count(l => l.Contains("GameCenterManager")));

		// A controller created 3.5 seconds later shows the ranking button without a third sign-in
		// attempt.
		Driver.Run(3.5f);
		on.SetActive(false);
		h = new GameObject("HeroCenter");
		h.SetActive(false);
		c = h.AddComponent<HeroCenterController>();
		c.rankingOnObj = on;
		c.rankingOffObj = off;
		h.SetActive(true);
		Assert.True(on.activeSelf);
		Assert.Equal(2, Driver.Log.Count(l => l.Contains("GameCenterManager")));
	}

	[Fact]
	public void LinksOpenTheirUrls()
	{
		Play.Boot();
		OpenURL u = new GameObject("Support").AddComponent<OpenURL>();
		u.url = "https://example.com/support";
		u.OnClick();
		OpenStoreURL s = new GameObject("Store").AddComponent<OpenStoreURL>();
		// One frame lets the store button choose its platform entry; this run opens the Android
		// one.
		Driver.Step();
		s.OnClick();
		Assert.Equal(new[] { "OpenURL: https://example.com/support", "OpenURL: https://example.com/store/android" }, Driver.Log.Where(l => l.StartsWith("OpenURL")));
	}
}
