/*
 * Exercises the character side of the game through xUnit facts that seed saves via UserData,
 * CacheDataStorage and PlayerPrefs, build UI or scene objects, advance frames with Driver.Step or
 * Driver.Run, then assert on texts, fill amounts, animator flags and stored strings. The first
 * group works on the title status panel, the character arrows, slot unlocking, counters, LevelMax,
 * save wiping, the home model and the sign. The later group enters the flying area through
 * FlightTests.Enter and drives CharacterStatusController by sending collision and trigger
 * messages, or by calling its methods. Every fact begins with Play.Boot, either directly or
 * through Enter.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using CS = FlyingAreaSetting.CharacterStatus;
using CM = FlyingAreaSetting.CharacterMode;

public class CharacterTests
{
	/// <summary>
	/// Adds ClipBoradDispController to StatusPanel, then returns the UI_Title root, so the facts
	/// can look up paths such as "StatusPanel/..." and "CharNameRibbon/..." relative to one object.
	/// </summary>
	static GameObject Panel()
	{
		Play.Ui("UI_Title/StatusPanel").AddComponent<ClipBoradDispController>();
		return Play.Ui("UI_Title");
	}

	[Fact]
	public void StatusCardShowsStatsRecordsSlotsAndArrows()
	{
		Play.Boot();
		// The saved string is comma separated: the first field is the id 1, and the test expects
		// the eighth and ninth fields, 1234.5 and 56, to come back as the record distance and
		// height texts.
		CacheDataStorage.Instance.setData("UserCharacterData_1", "1,0,0,0,0,0,0,1234.5,56");
		// Training levels 5 for slot 2 and 4 for slot 6 are the only boosts, and the expectations
		// below, candle 150, attack 160 and the three fill amounts, are the values that follow
		// from them.
		UserData.saveTrainingLv(1, 2, 5);
		UserData.saveTrainingLv(1, 6, 4);
		// Only slot 2 is unlocked, so ItemBox2 hides its lock while ItemBox3 keeps it.
		UserData.unlockEquipment(2);
		GameObject ui = Panel();
		Assert.Equal("キャラ1", Play.Text(ui, "CharNameRibbon/Text"));
		// Fill amounts are compared with exact float equality, so any change in how they are
		// scaled must give these same values.
		Assert.Equal(0.11f, ui.transform.Find("StatusPanel/Strangs/value").GetComponent<Image>().fillAmount);
		Assert.Equal(0.3f, ui.transform.Find("StatusPanel/Candle/value").GetComponent<Image>().fillAmount);
		Assert.Equal(0.32f, ui.transform.Find("StatusPanel/Attack/value").GetComponent<Image>().fillAmount);
		Assert.Equal("1234.5", Play.Text(ui, "Record/MaxDistanse"));
		Assert.Equal("56", Play.Text(ui, "Record/MaxHight"));
		Assert.False(Play.On(ui, "ItemBox2/lock"));
		Assert.True(Play.On(ui, "ItemBox3/lock"));
		CharacterData now = Manager.Instance.nowSelectCharacterData;
		Assert.Equal((1, 150, 160), (now.id, now.candle, now.attack));
		// Character 1 is first in order, so only the forward arrow is shown.
		Assert.True(Play.On(ui, "CharNameRibbon/NextChar"));
		Assert.False(Play.On(ui, "CharNameRibbon/BackChar"));
	}

	[Fact]
	public void ArrowsSwitchCharacter()
	{
		Play.Boot();
		GameObject ui = Panel();
		GameObject arrow = new GameObject("Arrow");
		// The arrow sits under StatusPanel and is clicked through SendMessage, so the lookup of
		// the panel goes through its parent.
		arrow.transform.SetParent(ui.transform.Find("StatusPanel"));
		arrow.AddComponent<SelectCharacterButton>().selectType = SelectCharacterButton.SelectType.Right;
		arrow.SendMessage("OnClick");
		Assert.Equal(2, UserData.selectCharNo);
		Assert.Equal("キャラ2", Play.Text(ui, "CharNameRibbon/Text"));
		// Selecting a character that has no save is expected to write a fresh record for it: id 2
		// followed by eight zeros.
		Assert.Equal("2,0,0,0,0,0,0,0,0", PlayerPrefs.GetString("UserCharacterData_2"));
		// Character 2 is expected to be the last one, so the forward arrow hides and the back
		// arrow shows.
		Assert.False(Play.On(ui, "CharNameRibbon/NextChar"));
		Assert.True(Play.On(ui, "CharNameRibbon/BackChar"));
		arrow.GetComponent<SelectCharacterButton>().selectType = SelectCharacterButton.SelectType.Left;
		arrow.SendMessage("OnClick");
		Assert.Equal(1, UserData.selectCharNo);
		Assert.Equal("キャラ1", Play.Text(ui, "CharNameRibbon/Text"));
		Assert.False(Play.On(ui, "CharNameRibbon/BackChar"));
	}

	[Fact]
	public void UnlockButtonSellsASlotForGold()
	{
		Play.Boot();
		GameObject prefab = Play.Prefab("Popup_Unlock");
		// Gives the unlock button on the Popup_Unlock prefab its UnlockButton, with the popup
		// field pointing at the prefab root.
		prefab.transform.Find("bg/UnlockButton").gameObject.AddComponent<UnlockButton>().popup = prefab;
		GameObject ui = Panel();
		// ItemBox2 becomes a clickable slot for equipment number 2, the slot the unlock acts on.
		ItemPopupCreate box = ui.transform.Find("ItemBox2").gameObject.AddComponent<ItemPopupCreate>();
		box.equipmentNo = 2;
		Transform popups = Manager.Instance.UiContainer.transform;
		// Reads the title of the last child of the UI container, which is the newest popup.
		System.Func<string> title = () => Play.Text(popups.GetChild(popups.childCount - 1).gameObject, "bg/title/Text");

		// With 5000 coins the purchase fails: coins and the lock stay as they were, and the
		// failure title is shown.
		UserData.coin = 5000;
		Manager.Instance.appType = Manager.AppType.Amazon;
		box.OnClick();
		Play.Ui("Popup_Unlock/bg/UnlockButton").GetComponent<UnlockButton>().OnClick();
		Assert.Equal(5000, UserData.coin);
		Assert.False(UserData.unlockEquipmentCheck(2));
		Assert.Equal("ゴールドないよ", title());

		// With 15000 coins the unlock costs 10000 (15000 to 5000), stores "1" under
		// unlockEquipmentNo2 and hides the lock; this needs the popup opened at the step above to
		// still be there.
		UserData.coin = 15000;
		Play.Ui("Popup_Unlock/bg/UnlockButton").GetComponent<UnlockButton>().OnClick();
		Assert.Equal(5000, UserData.coin);
		Assert.Equal("1", PlayerPrefs.GetString("unlockEquipmentNo2"));
		Assert.False(Play.On(ui, "ItemBox2/lock"));
		Assert.Equal("やったねっ!!", title());
		// The unlock popup is expected to be gone one frame after the successful purchase.
		Driver.Step();
		Assert.Null(popups.Find("Popup_Unlock"));
	}

	[Fact]
	public void CounterFollowsCoinAndTickets()
	{
		Play.Boot();
		// A coin value that does not parse is expected to display as "0" as soon as DispStatus is
		// added.
		CacheDataStorage.Instance.setData("coin", "x");
		Text coin = new GameObject("Coin", typeof(Text), typeof(DispStatus)).GetComponent<Text>();
		Assert.Equal("0", coin.text);
		UserData.coin = 500;
		// The counter text only updates after a frame, so each change is followed by Driver.Step
		// before the check.
		Driver.Step();
		Assert.Equal("500", coin.text);
		UserData.coin += 250;
		Driver.Step();
		Assert.Equal("750", coin.text);

		UserData.gachaTicket = 3;
		GameObject ticket = new GameObject("Ticket", typeof(Text));
		// The object is inactive while type is set, so the gachaTicket type is already in place
		// when activation runs the component's enable logic; "3" is then expected without any
		// frame step.
		ticket.SetActive(false);
		ticket.AddComponent<DispStatus>().type = DispStatus.Type.gachaTicket;
		ticket.SetActive(true);
		Assert.Equal("3", ticket.GetComponent<Text>().text);
	}

	[Fact]
	public void LevelMaxOnlyInTestMode()
	{
		Play.Boot();
		GameObject prod = new GameObject("LevelMax", typeof(LevelMax));
		Driver.Step();
		// Outside test mode the LevelMax object is destroyed within one frame; `== null` uses
		// Unity's overloaded check for destroyed objects.
		Assert.True(prod == null);

		Play.TestMode();
		LevelMax max = new GameObject("LevelMax", typeof(LevelMax)).GetComponent<LevelMax>();
		Driver.Step();
		// In test mode the click sets all six training levels of character 1 to "20", coins to
		// 10000000 and all three ticket kinds to 100.
		max.OnClick();
		for (int i = 1; i <= 6; i++) Assert.Equal("20", PlayerPrefs.GetString("UserCharacterTrainingData_1_" + i));
		Assert.Equal(10000000, UserData.coin);
		Assert.Equal((100, 100, 100), (UserData.gachaTicket, UserData.gachaRareTicket, UserData.gachaSRareTicket));
	}

	[Fact]
	public void InitSaveDataWipesSaves()
	{
		Play.Boot();
		UserData.coin = 500;
		// A CharacterDataSetting with the flag left at its default keeps the saved coin "500".
		new GameObject("Keep", typeof(CharacterDataSetting));
		Driver.Step();
		Assert.Equal("500", PlayerPrefs.GetString("coin"));
		new GameObject("Wipe", typeof(CharacterDataSetting)).GetComponent<CharacterDataSetting>().initSaveData = true;
		Driver.Step();
		// PlayerPrefs.GetString returns "" for a missing key, so this shows the coin key was
		// removed.
		Assert.Equal("", PlayerPrefs.GetString("coin"));
	}

	[Fact]
	public void HomeModelPlaysRunningTraining()
	{
		Play.Boot();
		// End times use the yyyyMMddHHmmss format, and one hour ahead counts as a training still
		// running.
		string later = System.DateTime.Now.AddHours(1).ToString("yyyyMMddHHmmss");
		// Trainings 1 and 3 are queued for character 1, but only training 1 gets a running end
		// time at first.
		UserData.addTrainingQueue(1, 1);
		UserData.addTrainingQueue(1, 3);
		UserData.saveTrainingTime(1, 1, later);
		UserData.saveTrainingLv(1, 1, 5);
		UserData.saveTrainingLv(1, 3, 3);
		HomeCharactorSetting home = new GameObject("Home", typeof(HomeCharactorSetting)).GetComponent<HomeCharactorSetting>();
		// The model is expected to be named "1" and parented under home right after AddComponent,
		// before any frame has run.
		Assert.Equal("1", home.useChar.name);
		Assert.Same(home.transform, home.useChar.transform.parent);
		Animator anim = home.useChar.GetComponent<Animator>();
		Driver.Step();
		// Running training 1 at level 5 sets kaerutobi with animator speed 1.5.
		Assert.True(anim.GetBool("kaerutobi"));
		Assert.Equal(1.5f, anim.speed);

		// "-1" ends training 1 and training 3 now runs, so after one second the flag moves to
		// kusshin with speed 1.3 at level 3.
		UserData.saveTrainingTime(1, 1, "-1");
		UserData.saveTrainingTime(1, 3, System.DateTime.Now.AddHours(2).ToString("yyyyMMddHHmmss"));
		Driver.Run(1);
		Assert.False(anim.GetBool("kaerutobi"));
		Assert.True(anim.GetBool("kusshin"));
		Assert.Equal(1.3, anim.speed, 3);

		// With an empty queue every one of the six training flags is expected to be cleared.
		CacheDataStorage.Instance.setData("trainingQuiue_1", "");
		Driver.Run(1);
		foreach (string b in new[] { "kaerutobi", "kusshin", "seikenzuki", "rousokuKenkyu", "torinomane", "ikarusNomane" }) Assert.False(anim.GetBool(b));

		// Disabling and enabling again must not add a second model, so exactly one child remains.
		home.gameObject.SetActive(false);
		home.gameObject.SetActive(true);
		Driver.Step();
		Assert.Equal(1, home.transform.childCount);
	}

	[Fact]
	public void SignPicksARandomTexture()
	{
		Play.Boot();
		// Seeding with 7 and drawing Range(1, 5), an integer from 1 to 4, predicts Kanban's pick
		// after reseeding with 7; this holds only if Kanban's first random draw is that same call.
		Random.InitState(7);
		int n = Random.Range(1, 5);
		Random.InitState(7);
		GameObject sign = new GameObject("kanban", typeof(MeshRenderer), typeof(Kanban));
		Driver.Step();
		Assert.Same(Resources.Load("FlyingAreaObj/kanban/0" + n), sign.GetComponent<Renderer>().material.mainTexture);
	}

	// FlightTests.Enter で入った飛行エリアで、キャラを止めて飛んでいる状態にする
	static CharacterStatusController Fly(FlyingAreaSetting f, float y)
	{
		// Gravity off and zero velocity keep the body at (100, y) across frames, and status and
		// kakkuReady are set directly instead of going through take-off.
		CharacterStatusController cs = f.charStatusController;
		cs.charRigidbody.useGravity = false;
		cs.charRigidbody.velocity = Vector3.zero;
		cs.charRigidbody.position = new Vector3(100, y);
		f.kakkuReady = true;
		f.characterStatus = CS.Fly;
		return cs;
	}

	[Fact]
	public void TakeOffThenCrashOrNiceLanding()
	{
		FlyingAreaSetting f = FlightTests.Enter();
		Driver.Step();
		CharacterStatusController cs = f.charStatusController;
		// Fakes a ground hit; the y of the vector passed with the Collision is the impact speed
		// the facts vary, 40 for hard and 10 for soft.
		System.Action<float> ground = vy => cs.SendMessage("OnCollisionEnter", new Collision(new GameObject { tag = "Ground" }, new Vector3(0, vy)));
		// Hitting the ground before flight only starts the run and gives no result.
		ground(40);
		Assert.Equal(CS.Run, f.characterStatus);
		Assert.False(f.resultFlg);
		// Moving the body to x 220 is expected to switch the status to Fly within one frame.
		cs.charRigidbody.position = new Vector3(220, 0);
		Driver.Step();
		Assert.Equal(CS.Fly, f.characterStatus);
		Assert.True(cs.charAnimetor.GetBool("NowFlying"));

		// A hard hit of 40 while flying is a crash: the BGM stops, the last SE is sukekiyo, Big
		// Bang and Onara effects appear under the character, and the result starts.
		ground(40);
		Assert.False(Play.Bgm().isPlaying);
		Assert.Equal("sukekiyo", Play.SEs().Last());
		Assert.True(cs.charAnimetor.GetBool("NowSukekiyo"));
		Assert.NotNull(cs.transform.Find("Big Bang"));
		Assert.NotNull(cs.transform.Find("Onara"));
		Assert.Equal(CS.Clush, f.characterStatus);
		Assert.True(f.resultFlg);

		// A soft hit of 10 while flying is a nice landing with the chakuti and star SEs, one star
		// and the landing bonus popup.
		f.characterStatus = CS.Fly;
		ground(10);
		Assert.Equal(new[] { "chakuti", "star" }, Play.SEs().TakeLast(2));
		Assert.Equal("Nice着陸!!", Play.Text(GameObject.Find("DispTouch/Popup_Bonus"), "BackgroundImage/StarTitleText"));
		Assert.Equal(1, f.resultStar);
		Assert.True(f.niceLandingFlg);
		Assert.Equal(CS.Clush, f.characterStatus);
	}

	[Fact]
	public void CandleRunsOutAndTheCharacterDrops()
	{
		FlyingAreaSetting f = FlightTests.Enter();
		Driver.Step();
		CharacterStatusController cs = Fly(f, 100);
		// A full candle (100 of 100) gives a wing emission rate of 10.
		f.maxCandle = f.nowCandle = 100;
		Driver.Step();
		Assert.Equal(10, cs.wingParticle.emissionRate, 3);
		// At 30 of 100 the candle background starts animating, and gimicActive is expected to be
		// false.
		f.nowCandle = 30;
		cs.charRigidbody.velocity = Vector3.zero;
		Driver.Step();
		Assert.True(GameObject.Find("CandleBg").GetComponent<Animator>().GetBool("animeOn"));
		Assert.False(f.gimicActive);
		// Once the candle is below zero with a 45 degree tilt, the wing stops emitting, hanenuke
		// plays, RousokuZeroParticle is added and the fall speed is set to -75.
		f.nowCandle = -1;
		cs.transform.localEulerAngles = new Vector3(0, 0, 45);
		Driver.Step();
		Assert.Equal(0, cs.wingParticle.emissionRate);
		Assert.Equal("hanenuke", Play.SEs().Last());
		Assert.NotNull(cs.transform.Find("RousokuZeroParticle"));
		Assert.Equal(-75, cs.charRigidbody.velocity.y, 2);
	}

	[Fact]
	public void CrowAndHeliForms()
	{
		FlyingAreaSetting f = FlightTests.Enter();
		Driver.Step();
		CharacterStatusController cs = Fly(f, 0);
		cs.charRigidbody.velocity = new Vector3(30, 0);
		cs.clowSprite = Resources.Load<Sprite>("Character/clow");
		cs.nomalKaoSprite = Resources.Load<Sprite>("Character/kao");
		// The character gets the Caractor tag and a BoxCollider, the same tag GimmickTests gives
		// it before the gimmicks are hit.
		cs.gameObject.tag = "Caractor";
		Collider col = cs.gameObject.AddComponent<BoxCollider>();
		SpriteRenderer face = cs.transform.Find("body/face").GetComponent<SpriteRenderer>();
		SpriteRenderer wing = cs.transform.Find("body/WingPosition/Wing/Wing-hidari/saki").GetComponent<SpriteRenderer>();
		// The crow trigger swaps the face sprite and darkens the wing tip to the grey asserted
		// below.
		new GameObject("GimicClow", typeof(GimicClow)).SendMessage("OnTriggerEnter", col);
		Assert.Same(cs.clowSprite, face.sprite);
		Assert.Equal(new Color(0.1484375f, 0.1484375f, 0.1484375f), wing.color);
		// During the 2.9 seconds of crow mode the candle must not burn; by 3.1 seconds the mode,
		// face and wing colour are back to normal.
		float candle = f.nowCandle;
		Driver.Run(2.9f);
		Assert.Equal((CM.Clow, candle), (f.nowCharacterMode, f.nowCandle));
		Driver.Run(0.2f);
		Assert.Equal(CM.Nomal, f.nowCharacterMode);
		Assert.Same(cs.nomalKaoSprite, face.sprite);
		Assert.Equal(Color.white, wing.color);

		// Triggering the heli moves a GimicHeli copy under the character, hides the body and puts
		// the copy on layer 11 with charMode set.
		GameObject heli = Object.Instantiate(Manager.Instance.gimicDatas.First(g => g.name == "GimicHeli"));
		heli.transform.Find("attack_heli_a").GetComponent<GimicHeli>().SendMessage("OnTriggerEnter", col);
		Transform own = cs.transform.Find("GimicHeli/attack_heli_a");
		Assert.False(cs.transform.Find("body").gameObject.activeSelf);
		Assert.True(own.GetComponent<GimicHeli>().charMode);
		Assert.Equal(11, own.gameObject.layer);
		// While the status is Clush one second passes with characterChangeTime still at 20, so the
		// heli timer does not count during a crash.
		f.characterStatus = CS.Clush;
		Driver.Run(1);
		Assert.Equal(20, f.characterChangeTime);
		// Back in flight, 20.1 seconds is enough for the timer to run out, bring the body back and
		// destroy the character's heli copy.
		f.characterStatus = CS.Fly;
		cs.charRigidbody.velocity = Vector3.zero;
		Driver.Run(20.1f);
		Assert.True(cs.transform.Find("body").gameObject.activeSelf);
		Assert.True(own == null);
	}

	[Fact]
	public void ZombieAndBossHits()
	{
		FlyingAreaSetting f = FlightTests.Enter();
		Driver.Step();
		CharacterStatusController cs = f.charStatusController;
		// Two one-second hits add up to a clash timer of 2, which has run down to 0 after 2.1
		// seconds.
		cs.zombiClash(1f);
		cs.zombiClash(1f);
		Assert.Equal(2, cs.zombiClashTimer);
		Assert.True(cs.charAnimetor.GetBool("NowClush"));
		Driver.Run(2.1f);
		Assert.Equal(0, cs.zombiClashTimer);
		// A boss clash stops the body, turns gravity off and sets the status to Clush.
		cs.bossClash();
		Assert.True(cs.charAnimetor.GetBool("NowCarClash"));
		Assert.Equal(Vector3.zero, cs.charRigidbody.velocity);
		Assert.False(cs.charRigidbody.useGravity);
		Assert.Equal(CS.Clush, f.characterStatus);
		// CharAnimeChange is added to the animator's object so the wait message reaches it there.
		cs.charAnimetor.gameObject.AddComponent<CharAnimeChange>().SendMessage("charStatusCarClashWait");
		Assert.True(cs.charAnimetor.GetBool("NowCarClashWait"));
	}

	[Fact]
	public void AboveTheCloudsTheRainStopsAndTheLightRises()
	{
		FlyingAreaSetting f = FlightTests.Enter();
		// Weather 2 with up/down 1 is expected to step up to 3 when the stage starts.
		UserData.lastWether = 2;
		UserData.lastWetherUpDown = 1;
		Driver.Step();
		Assert.Equal(3, UserData.lastWether);
		GameObject holder = new GameObject();
		// The holder is inactive, so the new TaiyouController runs no Awake or Start; its sun
		// object also starts inactive so that turning it on can be seen.
		holder.SetActive(false);
		f.taiyouController = holder.AddComponent<TaiyouController>();
		GameObject sun = f.taiyouController.taiyouSet = new GameObject();
		sun.SetActive(false);
		Light light = f.mapCreater.stageLight;
		float l0 = light.intensity;
		// At height 260 the rain is switched off and the sun on, and within 1.1 seconds the light
		// has risen by 0.2.
		CharacterStatusController cs = Fly(f, 260);
		Driver.Step();
		Assert.False(f.mapCreater.rain.activeSelf);
		Assert.True(sun.activeSelf);
		Driver.Run(1.1f);
		Assert.Equal(l0 + 0.2f, light.intensity, 4);
		// Dropping to 240 brings the rain back, hides the sun and returns the light to its
		// starting value.
		cs.charRigidbody.position = new Vector3(100, 240);
		Driver.Run(1.1f);
		Assert.True(f.mapCreater.rain.activeSelf);
		Assert.False(sun.activeSelf);
		Assert.Equal(l0, light.intensity, 4);
		// In weather 1 the rise above the clouds is only 0.05.
		UserData.lastWether = 1;
		cs.charRigidbody.position = new Vector3(100, 260);
		Driver.Run(1.1f);
		Assert.Equal(l0 + 0.05f, light.intensity, 4);
		// Going down to 240 in weather 0 is expected to leave the light at +0.05.
		UserData.lastWether = 0;
		cs.charRigidbody.position = new Vector3(100, 240);
		Driver.Run(1.1f);
		Assert.Equal(l0 + 0.05f, light.intensity, 4);
	}
}
