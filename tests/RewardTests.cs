/*
 * Tests the coin rewards: the flight result popup and its skip, double-coin icons, video rewards,
 * gimmick combo popups, reward popups that count coins up, buttons removed for one app type, and
 * coin spawners. Each test boots the game and builds what it needs by hand. Fas hands a disabled
 * FlyingAreaSetting to Manager.resetFlyingAreaSetting, RewardPrefab links the
 * InterGetCoinController inside the reward popup prefab, and Add makes a bare object with one
 * component. Time moves only through Driver.Step and Driver.Run, and several tests also require
 * Driver.Errors to stay empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests
{
	/// <summary>
	/// Tint of a button that cannot be used: 130 of 255 on each channel.
	/// </summary>
	static readonly Color Grey = new Color(130 / 255f, 130 / 255f, 130 / 255f);

	static FlyingAreaSetting Fas()
	{
		FlyingAreaSetting f = new GameObject("FlyingArea").AddComponent<FlyingAreaSetting>();
		// Disabled so its own Update does not run; tests set resultCoin and the other fields
		// directly.
		f.enabled = false;
		f.touchDispTransform = new GameObject("DispTouch").transform;
		Manager.Instance.resetFlyingAreaSetting(f);
		return f;
	}

	static InterGetCoinController RewardPrefab()
	{
		// This edits the loaded prefab itself, so every popup instantiated from it later carries
		// these links; call it before createRewardPopup.
		Transform c = ((GameObject)Resources.Load("Stage/Popup_InterGetCoin")).transform.Find("InterGetCoinController");
		InterGetCoinController ctl = c.GetComponent<InterGetCoinController>();
		ctl.coinObj = Play.Prefab("Coin");
		ctl.dispCoin = c.Find("DispCoin").GetComponent<Text>();
		ctl.getCoinCount = c.Find("GetCoin").GetComponent<Text>();
		return ctl;
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void ResultOpensAndSkips()
	{
		Play.Boot();
		FlyingAreaSetting fas = Fas();
		// SendMessage reaches Result's OnClick, which opens Popup_Result.
		Add<Result>("ResultButton").SendMessage("OnClick");
		Animator anim = Play.Ui("Popup_Result").GetComponent<Animator>();
		ResultSkip skip = Add<ResultSkip>("Skip");
		// While no result is on display, skipping leaves the animation at speed 1 and keeps the
		// skip object. Once nowDispResult is set, skipping sets speed 100 and destroys it.
		skip.OnClick();
		Driver.Step();
		Assert.Equal(1f, anim.speed);
		Assert.False(skip == null);

		fas.nowDispResult = true;
		skip.OnClick();
		Driver.Step();
		Assert.Equal(100f, anim.speed);
		Assert.True(skip == null);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void OwnedDoubleCoinDoublesResult()
	{
		Play.Boot();
		// Without the purchase, two seconds leave the "120" text and the coins alone and add no
		// icon.
		Fas().resultCoin = 120;
		UserData.coin = 120;
		Text text = Add<Text>("GetCountText");
		text.text = "120";
		text.gameObject.AddComponent<DispDoubleCoinIcon>();
		Driver.Run(2);
		Assert.Equal("120", text.text);
		Assert.Equal(0, text.transform.childCount);

		// With IAP_DoubleCoin set, a fresh counter gets a DoubleCoinImage child, and both the
		// shown count and the coins double from 120 to 240.
		UserData.IAP_DoubleCoin = true;
		text = Add<Text>("GetCountText");
		text.gameObject.AddComponent<DispDoubleCoinIcon>();
		Driver.Run(2);
		Assert.Equal("DoubleCoinImage", text.transform.GetChild(0).name);
		Assert.Equal("240", text.text);
		Assert.Equal(240, UserData.coin);
	}

	[Fact]
	public void VideoDoublesShownCoinsOnce()
	{
		Play.Boot();
		Fas();
		Text text = Add<Text>("GetCountText");
		text.text = "120";
		text.gameObject.AddComponent<DispDoubleCoinIcon>();
		DoubleCoinButton b = Add<DoubleCoinButton>("DoubleCoin");
		b.button = b.gameObject.AddComponent<Image>();
		Driver.Step();
		AdfurikunMovieRewardUtility ad = Manager.Instance.AdfurikunMovieRewardManager().adfriUtility;
		// The ad pauses the music, which is playing again a second later. Two more seconds double
		// the shown count to 240 while UserData.coin stays at 120, and the button turns grey. A
		// second click plays no further ad, so PlayCount stays 1.
		b.OnClick();
		Assert.True(Play.Bgm().isPaused);
		Driver.Run(1);
		Assert.True(Play.Bgm().isPlaying);
		Driver.Run(2);
		Assert.Equal("240", text.text);
		Assert.Equal(120, UserData.coin);
		Assert.Equal(Grey, b.button.color);
		b.OnClick();
		Driver.Run(1);
		Assert.Equal(1, ad.PlayCount);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void VideoGivesCoinGiftByTraining()
	{
		// Boots like Play.Boot but runs RewardPrefab before the first frame.
		Driver.Reset();
		PlayerPrefs.DeleteAll();
		Driver.Boot(typeof(Manager).Assembly);
		RewardPrefab();
		MovieRewardButton Btn()
		{
			GameObject go = new GameObject("MovieReward");
			// The object stays inactive while button is assigned, so OnEnable sees it.
			go.SetActive(false);
			MovieRewardButton mb = go.AddComponent<MovieRewardButton>();
			mb.button = go.AddComponent<Image>();
			go.SetActive(true);
			return mb;
		}
		MovieRewardButton b = Btn();
		Driver.Step();
		// Right after boot the button is grey, and a click plays no ad.
		Assert.Equal(Grey, b.button.color);
		b.OnClick();
		Assert.Equal(0, Manager.Instance.AdfurikunMovieRewardManager().adfriUtility.PlayCount);

		b = Btn();
		// A new button can play an ad. 2.1 seconds cover the reward, which lands between 548 and
		// 571 coins. After training levels 5, 3 and 2 are saved, the next reward rises to between
		// 604 and 655.
		b.OnClick();
		Driver.Run(2.1f);
		Assert.InRange(UserData.coin, 548, 571);
		int coin = UserData.coin;
		UserData.saveTrainingLv(1, 1, 5);
		UserData.saveTrainingLv(1, 2, 3);
		UserData.saveTrainingLv(1, 3, 2);
		b.OnClick();
		Driver.Run(2.1f);
		Assert.InRange(UserData.coin - coin, 604, 655);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void RewardPopupCountsUpThenCloses()
	{
		Play.Boot();
		RewardPrefab();
		UserData.coin = 1000;
		// A 150-coin popup shows the old total and the gain, spawns 15 Coin children and plays
		// coin_get. The first close only starts the count-up; after a second the total reads 1150,
		// and the next close destroys the popup.
		GameObject popup = Manager.Instance.stageManager().createRewardPopup(150, 151);
		InterGetCoinController c = popup.transform.Find("InterGetCoinController").GetComponent<InterGetCoinController>();
		Driver.Step();
		Assert.Equal("1000G", c.dispCoin.text);
		Assert.Equal("150G", c.getCoinCount.text);
		Assert.Equal(15, c.transform.Cast<Transform>().Count(t => t.name == "Coin"));
		Assert.Equal("coin_get", Play.SEs().Last());
		c.close();
		Driver.Step();
		Assert.False(popup == null);
		Driver.Run(1);
		Assert.Equal("1150G", c.dispCoin.text);
		Assert.Equal(1150, UserData.coin);
		c.close();
		Driver.Step();
		Assert.True(popup == null);

		// A 500-coin reward spawns 20 coins, not 50.
		popup = Manager.Instance.stageManager().createRewardPopup(500, 501);
		Driver.Step();
		Assert.Equal(20, popup.transform.Find("InterGetCoinController").Cast<Transform>().Count(t => t.name == "Coin"));
	}

	[Fact]
	public void GimmicksComboForOneStar()
	{
		Play.Boot();
		FlyingAreaSetting fas = Fas();
		UserData.mailNo = 16;
		StageManager sm = Manager.Instance.stageManager();
		for (int i = 0; i < 3; i++)
		{
			// Three 25-coin gimmick popups stack, each 40 units lower. After the third, a combo
			// popup counts 3 and "Niceコンボ!!" shows. The run gains 75 coins and one star, star
			// plays, and mailNo goes from 16 to 17. Three seconds later the combo's Delete flag is
			// set.
			GameObject p = sm.createGimicPopup("Coin Get!!", 25);
			Assert.Equal("+25", Play.Text(p, "BackgroundImage/BonusCoin"));
			Assert.Equal(-40f * i, p.transform.localPosition.y);
			Driver.Step();
		}
		Transform disp = fas.touchDispTransform;
		GameObject combo = disp.Find("Popup_Combo").gameObject;
		Assert.Equal("3", Play.Text(combo, "images/Text"));
		Assert.Equal("Niceコンボ!!", Play.Text(disp.Find("Popup_Bonus").gameObject, "BackgroundImage/StarTitleText"));
		Assert.Equal(75, fas.resultCoin);
		Assert.Equal(1, fas.resultStar);
		Assert.Equal("star", Play.SEs().Last());
		Assert.Equal(17, UserData.mailNo);
		Driver.Run(3);
		Assert.True(combo.GetComponent<Animator>().GetBool("Delete"));

		// With item 6 worn, each gimmick shows +37 instead of +25, so resultCoin reaches 75 + 3 ×
		// 37 = 186. The star count stays 1 and only one star sound has played.
		Play.Own(6, 1, 1);
		for (int i = 0; i < 3; i++)
		{
			GameObject p = sm.createGimicPopup("Coin Get!!", 25);
			Assert.Equal("+37", Play.Text(p, "BackgroundImage/BonusCoin"));
			Assert.Equal(-40f * i, p.transform.localPosition.y);
		}
		Assert.Equal(186, fas.resultCoin);
		Assert.Equal(1, fas.resultStar);
		Assert.Single(Play.SEs(), "star");
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void MovieReloadInitializesAgainInTestMode()
	{
		Play.Boot();
		// Outside TestMode a MovieReload is destroyed on its first frame. In TestMode it stays,
		// and clicking it initializes the ad utility a second time.
		MovieReload r = Add<MovieReload>("Reload");
		Driver.Step();
		Assert.True(r == null);
		Play.TestMode();
		r = Add<MovieReload>("Reload");
		Driver.Step();
		r.OnClick();
		Assert.Equal(2, Manager.Instance.AdfurikunMovieRewardManager().adfriUtility.InitializeCount);
	}

	[Fact]
	public void AmazonBuildDropsVideoAndCoinButtons()
	{
		Play.Boot();
		// A button made before appType changes survives. Those made after are destroyed on the
		// next frame, except MovieRewardButton, whose object is only deactivated.
		AddCoinButton keep = Add<AddCoinButton>("AddCoin");
		Driver.Step();
		Manager.Instance.appType = Manager.AppType.Amazon;
		AddCoinButton add = Add<AddCoinButton>("AddCoin");
		DoubleCoinButton dbl = Add<DoubleCoinButton>("DoubleCoin");
		MovieRewardButton movie = Add<MovieRewardButton>("MovieReward");
		Driver.Step();
		Assert.True(add == null);
		Assert.True(dbl == null);
		Assert.False(movie.gameObject.activeSelf);
		Assert.False(keep == null);
	}

	[Fact]
	public void CoinRowCopiesAlongX()
	{
		Play.Boot();
		Transform row = new GameObject("Row").transform;
		// Adds one CreateCoinObj at (10, 20) under row, with the given duplicate and kotei flags.
		void Coin(bool dup, bool kotei)
		{
			CreateCoinObj c = Add<CreateCoinObj>("Coin");
			c.transform.SetParent(row, false);
			c.transform.localPosition = new Vector3(10, 20, 0);
			c.enableDuplicate = dup;
			c.koteiHorizontal = kotei;
		}
		Coin(false, false);
		Driver.Step();
		Assert.Equal(1, row.childCount);

		// Checks n copies starting at child from. Copy i sits 15·(i+1) further along x and
		// dy·(i+1) further along y, with duplication off so copies do not copy again; for example,
		// i = 0 with dy 5 gives (25, 25).
		void Row(int from, int n, float dy)
		{
			for (int i = 0; i < n; i++)
			{
				Transform t = row.GetChild(from + i);
				Assert.Equal(new Vector3(10 + 15 * (i + 1), 20 + dy * (i + 1), 0), t.localPosition);
				Assert.False(t.GetComponent<CreateCoinObj>().enableDuplicate);
			}
		}
		// Under seed 3 the duplicating coin makes seven copies, 9 children in all, at children 2
		// to 8, each 5 higher than the last.
		Random.InitState(3);
		Coin(true, false);
		Driver.Step();
		Assert.Equal(9, row.childCount);
		Row(2, 7, 5);

		// With koteiHorizontal the copies stay at y 20; their number varies, so only 1 to 9 copies
		// are required.
		Coin(true, true);
		Driver.Step();
		Assert.InRange(row.childCount - 10, 1, 9);
		Row(10, row.childCount - 10, 0);
	}

	[Fact]
	public void GachaCoinRisesAndGoes()
	{
		Play.Boot();
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(0, 100, 0);
		CoinFalldown c = new GameObject("Coin").AddComponent<CoinFalldown>();
		c.coinTarget = target;
		Transform t = c.transform;
		// A coin aimed at a target 100 up is still alive after 0.9 seconds and gone by 1.0, ending
		// at y 160.
		Driver.Run(0.9f);
		Assert.False(c == null);
		Driver.Run(0.1f);
		Assert.True(c == null);
		Assert.Equal(160f, t.position.y);
	}
}
