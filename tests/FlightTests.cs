/*
 * Drives the flying area stage from entry to result. Enter builds the stage and its UI from
 * prefabs, adds the components and fields the facts rely on, saves and selects a character,
 * prepares six map chips and clicks a StageChangeButton for "flyingarea", and CharacterTests uses
 * it too. Small helpers fake a ground hit, create lone components, attach HUD displays and freeze
 * the body. Each fact calls Enter and then advances frames with Driver.Step or Driver.Run,
 * checking start-up, the boss notice, taps, jumps, landing pay, the HUD, the result popup, the
 * head item, shots, the new area popup, map streaming, timers and scenery.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using CS = FlyingAreaSetting.CharacterStatus;
using DT = DispFlyingAreaStatus.Type;

public class FlightTests
{
	// 飛行エリアに入る: 起動、キャラ id を保存・選択、プレハブに本物の中身を足して "flyingarea" へ。Start は呼び手の次の Driver.Step で走る
	public static FlyingAreaSetting Enter(int id = 1)
	{
		Play.Boot();
		// Candle 120 becomes both nowCandle and maxCandle at start, and the best distance of 1000
		// keeps the boss row out of reach.
		CharacterData c = new CharacterData { id = id, strangs = 10, candle = 120, stamina = 5, speed = 5, controll = 50, best_distance = 1000, best_height = 100 };
		UserData.saveCharacterUserData(c);
		Manager.Instance.nowSelectCharacterData = c;
		Transform s = Play.Prefab("Stage_FlyingArea").transform;
		FlyingAreaSetting f = s.gameObject.AddComponent<FlyingAreaSetting>();
		MapCreater m = f.mapCreater = s.Find("MapCreater").gameObject.AddComponent<MapCreater>();
		// The JSON settings are applied first, and the scene objects are assigned afterwards, so
		// those assignments are the values that stay.
		JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Settings/MapCreater").text, m);
		(m.rain = s.Find("Main Camera/Rain").gameObject).SetActive(false);
		(m.thunderRain = s.Find("Main Camera/Rain Storm").gameObject).SetActive(false);
		// The prefab objects receive their Light, sky SpriteRenderer and SkyColorChange here; the
		// map creator and the setting keep references to them.
		m.stageLight = s.Find("Main Camera/Directional light").gameObject.AddComponent<Light>();
		m.skyObj = s.Find("Sky").gameObject.AddComponent<SpriteRenderer>();
		f.skyColor = m.skyObj.gameObject.AddComponent<SkyColorChange>();
		Transform ts = s.Find("Taiyou/Set");
		// The controller sits on Taiyou and drives the Set object, whose afternoon, sunset and
		// night children all start inactive.
		TaiyouController t = f.taiyouController = ts.parent.gameObject.AddComponent<TaiyouController>();
		t.taiyouSet = ts.gameObject;
		(t.afternoon = ts.Find("afternoon").gameObject).SetActive(false);
		(t.sunset = ts.Find("sunset").gameObject).SetActive(false);
		(t.night = ts.Find("night").gameObject).SetActive(false);
		// Jump board positions for levels 0 to 3 are 150, 180, 200 and 215.
		f.fumikiriPositionLv0 = 150; f.fumikiriPositionLv1 = 180; f.fumikiriPositionLv2 = 200; f.fumikiriPositionLv3 = 215;
		s.Find("billboard_mesh");
		// The start area at x 100 is the zero point for distances; a jump from x 100 logs "Out
		// 100".
		s.Find("FlyStartArea").gameObject.AddComponent<FlyStartArea>().transform.localPosition = new Vector3(100, 0, 0);
		Transform u = Play.Prefab("UI_FlyingArea").transform;
		u.Find("DispTouch").gameObject.AddComponent<TouchDispController>();
		u.Find("CandleBg").gameObject.AddComponent<Animator>();
		// The components are added to the loaded character resource itself, before the stage
		// creates the character from it.
		GameObject ch = Resources.Load<GameObject>("Character/" + id);
		ch.transform.Find("body").gameObject.AddComponent<Animator>();
		ch.AddComponent<Rigidbody>();
		ch.AddComponent<CharacterStatusController>().wingParticle = ch.AddComponent<ParticleSystem>();
		// The first six map chips each get a MapChip with biome i and every placement flag set.
		for (int i = 0; i < 6; i++)
		{
			MapChip mc = Manager.Instance.mapChips[i].AddComponent<MapChip>();
			mc.biome = (MapChip.Biome)i;
			mc.mapChipData = new MapChipData { center = true, right = true, left = true, inside = true, enableRotate = true, insideEnable180Rotate = true };
		}
		StageChangeButton b = new GameObject().AddComponent<StageChangeButton>();
		b.stageName = "flyingarea";
		b.OnClick();
		// Returns the setting through Manager, the same path the stage code uses to reach it.
		return Manager.Instance.flyingAreaSetting();
	}

	static void Ground(float vy)
	{
		// The y of the vector is the impact speed: 40 crashes a flight, 10 lands it, and 0 sets a
		// grounded run.
		Manager.Instance.flyingAreaSetting().charStatusController.SendMessage("OnCollisionEnter", new Collision(new GameObject { tag = "Ground" }, new Vector3(0, vy)));
	}

	static T Add<T>() where T : Component
	{
		// Names the new object after the component type, so GameObject.Find can locate it by that
		// name.
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	static Text Hud(Transform p, DT t)
	{
		// The child is looked up by the enum name, for example "Distance", so the prefab's child
		// names must match the DispFlyingAreaStatus.Type values.
		DispFlyingAreaStatus d = p.Find(t.ToString()).gameObject.AddComponent<DispFlyingAreaStatus>();
		d.type = t;
		return d.GetComponent<Text>();
	}

	static Rigidbody Still(FlyingAreaSetting f)
	{
		Rigidbody r = f.charStatusController.charRigidbody;
		// Only gravity and velocity are cleared; the position stays free for the facts to set.
		r.useGravity = false;
		r.velocity = Vector3.zero;
		return r;
	}

	[Fact]
	public void StartSetsCandleItemsWeatherLightAndMap()
	{
		FlyingAreaSetting f = Enter();
		// With these items owned the start is expected to give 9 shots and a head item count of
		// 1.2.
		Play.Own(12, 3, 1);
		Play.Own(13, 2, 2);
		UserData.lastWether = 3;
		Driver.Step();
		// The weather is read after Start because Start may change it.
		int w = UserData.lastWether;
		Assert.Equal(-10, f.transform.Find("Character").localPosition.x);
		Assert.Equal(120, f.nowCandle);
		Assert.Equal(120, f.maxCandle);
		Assert.Equal(9, f.shotCount);
		Assert.Equal(1.2f, f.headItemCount, 4);
		// The thunder rain shows only in weather 4, and the light is the base for dayTime (0.5, 1,
		// 1.2 or 0.3) minus 0.25 in weather 4 or 0.15 otherwise; for example, dayTime index 1 in
		// weather 2 gives 0.85.
		Assert.Equal(w == 4, f.mapCreater.thunderRain.activeSelf);
		Assert.Equal(new[] { 0.5f, 1, 1.2f, 0.3f }[(int)f.dayTime] - (w == 4 ? 0.25f : 0.15f), f.mapCreater.stageLight.intensity, 4);
		// Start is expected to build 13 map blocks.
		Assert.Equal(13, f.mapCreater.transform.childCount);
		Assert.NotNull(GameObject.Find("cloud03"));
		// A best distance of 1000 is not enough for a boss row.
		Assert.Null(f.spownBossData);
		Assert.Empty(Driver.Errors);
		// A fresh Enter without those items gives 0 shots.
		f = Enter();
		Driver.Step();
		Assert.Equal(0, f.shotCount);
	}

	[Fact]
	public void BossNoticeOnceBestPassesTheBossRow()
	{
		FlyingAreaSetting f = Enter();
		// A best distance of 1500 reaches the boss row, so the info popup, the boss BGM and the
		// spawn popup appear, and mailNo goes from 10 to 11.
		Manager.Instance.nowSelectCharacterData.best_distance = 1500;
		UserData.mailNo = 10;
		Driver.Step();
		Assert.NotNull(GameObject.Find("DispTouch/Popup_BossInfo"));
		Assert.Equal("boss", Play.Bgm().clip.name);
		Assert.Equal("巨大ゾンビ", Play.Text(Play.Ui("Popup_BossSpown"), "bg/BossName"));
		Assert.Equal(11, UserData.mailNo);
	}

	[Fact]
	public void TapPushesTheRunAndFlapsOncePerTenthSecond()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		TouchDispController t = GameObject.Find("DispTouch").GetComponent<TouchDispController>();
		Rigidbody r = f.charStatusController.charRigidbody;
		// A tap while running on the ground sets x speed to 5 and animator speed to 1.5.
		Ground(0);
		t.OnClick();
		Assert.Equal(5, r.velocity.x);
		Assert.Equal(1.5f, f.charStatusController.charAnimetor.speed);
		f.characterStatus = CS.Fly;
		// Two taps in the same frame give one flap of (+10, +50) and burn one candle (120 to 119);
		// the second tap plays no SE.
		Vector3 v = r.velocity + new Vector3(10, 50);
		t.OnClick();
		t.OnClick();
		Assert.Equal(v, r.velocity);
		Assert.Equal(119, f.nowCandle);
		Assert.Equal(new[] { "click", "step", "wing" }, Play.SEs());
		GameObject p = Manager.Instance.stageManager().createPopup("result", true);
		// While the result is shown, a tap speeds the result animation up to 100.
		f.nowDispResult = true;
		t.OnClick();
		Assert.Equal(100, p.GetComponent<Animator>().speed);
	}

	[Fact]
	public void JumpOnTheBoardIsANiceJump()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		Rigidbody r = Still(f);
		TouchDispJump j = Add<TouchDispJump>();
		Ground(0);
		// A jump from x 100 only logs "Out 100" and sets the status to Jump, with no bonus.
		r.position = new Vector3(100, 0);
		j.doNomalJump();
		Assert.Contains("Out 100", Driver.Log);
		Assert.Equal(CS.Jump, f.characterStatus);
		Ground(0);
		r.velocity = new Vector3(20, 0);
		// At x 205 with speed 20 the jump counts as nice: velocity (36, 23.4), one star, fire02,
		// and mailNo from 14 to 15.
		r.position = new Vector3(205, 0);
		UserData.mailNo = 14;
		Color sky = f.mapCreater.skyObj.color;
		j.doNomalJump();
		Assert.Equal(36, r.velocity.x, 3);
		Assert.Equal(23.4f, r.velocity.y, 3);
		Assert.Equal("Niceジャンプ!!", Play.Text(Play.Ui("Popup_Bonus"), "BackgroundImage/StarTitleText"));
		Assert.Equal(1, f.resultStar);
		Assert.Contains("fire02", Play.SEs());
		Assert.Equal(15, UserData.mailNo);
		// The sky green is 75/255 after one second and back to its old colour by 6.5 seconds.
		r.velocity = Vector3.zero;
		Driver.Run(1);
		Assert.Equal(75 / 255f, f.mapCreater.skyObj.color.g, 3);
		Driver.Run(5.5f);
		Assert.Equal(sky, f.mapCreater.skyObj.color);
		Ground(0);
		Jump jump = Add<Jump>();
		// A normal jump from the ground sets an upward speed of 10.
		jump.SendMessage("OnClick");
		Assert.Equal(10, r.velocity.y);
		// 踏み切り台: 前向きの走りの速さが上向きの力になる
		f.characterStatus = CS.TouchFumikiridai;
		r.velocity = new Vector3(8, 0);
		jump.SendMessage("OnClick");
		Assert.Equal(new Vector3(10, 8), r.velocity);
		TouchDispController t = GameObject.Find("DispTouch").GetComponent<TouchDispController>();
		t.OnClick();
		// The board jump called on TouchDispController gives the same (10, 8) as the button.
		r.velocity = new Vector3(8, 0);
		t.doFumikiridaiJump();
		Assert.Equal(new Vector3(10, 8), r.velocity);
	}

	[Fact]
	public void LandingPaysCoinsAndKeepsRecords()
	{
		FlyingAreaSetting f = Enter();
		// Three seconds pass first so that the stage is running before the landing.
		Driver.Run(3);
		f.characterStatus = CS.Fly;
		// A soft landing from flight starts the result; the values set next are what it pays and
		// records.
		Ground(10);
		f.resultDistance = 1234.5f;
		f.resultHeight = 150;
		f.resultStar = 2;
		Rigidbody r = Still(f);
		// With the body still moving at 5 the result popup is not shown yet, so it waits for the
		// body to stop.
		r.velocity = new Vector3(5, 0);
		Driver.Run(3);
		Assert.False(f.nowDispResult);
		int coin = UserData.coin;
		r.velocity = Vector3.zero;
		// 小数点がコンマの端末でも記録は読み戻せる
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so saving and reading back 1234.5 must not depend on
		// the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		CharacterData c;
		try
		{
			Driver.Run(2.1f);
			c = UserData.loadCharacterUserData(1);
		}
		finally
		{
			// The culture is restored in finally so that a failed assert does not leave it set for
			// other tests.
			CultureInfo.CurrentCulture = culture;
		}
		// The landing is expected to keep the best distance and height, submit 1234 (the distance
		// without its fraction) to the leaderboard, clear height01, give a star bonus of 27 and
		// pay 165 coins.
		Assert.Equal(1234.5f, c.best_distance);
		Assert.Equal(150, c.best_height);
		Assert.Equal(1234, SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard("YOUR_LEADERBOARD_ID").GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).LongScore);
		Assert.Equal(Consts.AchievmentStatusType.Clear, UserData.loadAchivementStatus("moc.brideto.achiv.height01"));
		Assert.Equal(27, f.starBonus);
		Assert.Equal(coin + 165, UserData.coin);
		Assert.NotNull(GameObject.Find("PickUpCar"));
		Assert.NotNull(GameObject.Find("DispTouch/Popup_Result"));
		Assert.Equal(1, UserData.flightCount);
		// A crash landing over 500 with this item owned pays 75 coins.
		f = Enter();
		Play.Own(6, 1, 1);
		Driver.Step();
		f.characterStatus = CS.Fly;
		Ground(40);
		f.resultDistance = 500;
		coin = UserData.coin;
		Driver.Run(2.1f);
		Assert.Equal(coin + 75, UserData.coin);
	}

	[Fact]
	public void HudShowsDistanceHeightCandleAndBoss()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		Rigidbody r = Still(f);
		f.kakkuReady = true;
		// The boss row holds its spawn distance as the string "500".
		f.spownBossData = new bossSpownSettingTable.Row { spown_distance = "500" };
		f.bossInfoPopup = Manager.Instance.stageManager().createPopup("bossInfo", true);
		Text d = Hud(f.touchDispTransform, DT.Distance), h = Hud(f.touchDispTransform, DT.Hight), b = Hud(f.bossInfoPopup.transform.Find("images"), DT.BossDistance);
		Image c = Hud(f.touchDispTransform, DT.Candle).GetComponent<Image>();
		// x 50 is behind the start at 100, and the distance shows "0.00" rather than a negative
		// value.
		r.position = new Vector3(50, 0);
		Driver.Step();
		Assert.Equal("0.00", d.text);
		// Boss distance is 500 - (220.5 - 100) = 379.50.
		r.position = new Vector3(220.5f, 150.25f);
		Driver.Step();
		Assert.Equal("379.50", b.text);
		Assert.Equal(Consts.AchievmentStatusType.Clear, UserData.loadAchivementStatus("moc.brideto.achiv.fly01"));
		// Distance 612.5 - 100 = 512.50; height shows the current 80, while resultHeight keeps the
		// top 150.25, and candle 30 of 120 fills 0.25.
		r.position = new Vector3(612.5f, 80);
		f.nowCandle = 30;
		Driver.Step(2);
		Assert.Equal("512.50", d.text);
		Assert.Equal(512.5f, f.resultDistance);
		Assert.Equal("80.00", h.text);
		Assert.Equal(150.25f, f.resultHeight);
		Assert.Equal(0.25f, c.fillAmount);
		// Once the body has passed the boss distance, the boss text changes and fly02 is cleared.
		Assert.Equal("通過しました", b.text);
		Assert.Equal(Consts.AchievmentStatusType.Clear, UserData.loadAchivementStatus("moc.brideto.achiv.fly02"));
	}

	[Fact]
	public void ResultPopupShowsTheFlight()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		Transform p = Play.Prefab("Popup_Result").transform;
		// The result displays are attached to the Popup_Result prefab's children before the popup
		// is created.
		foreach (DT t in new[] { DT.ResultDistance, DT.ResultHight, DT.ResultCoin, DT.ResultBonus, DT.ResultStar, DT.ResultRankingDistance }) Hud(p, t);
		// Star 2 starts hidden so that the popup visibly turning it on can be checked.
		p.Find("ResultStar/star 2").gameObject.SetActive(false);
		f.resultDistance = 1234.5f;
		f.resultHeight = 150;
		f.resultCoin = 165;
		f.starBonus = 27;
		f.resultStar = 2;
		// A nice landing makes the star text show the coin bonus line instead of a count.
		f.niceLandingFlg = true;
		// A submitted score of 1234 makes the ranking text "1".
		SA_Singleton<GooglePlayManager>.instance.SubmitScoreById("YOUR_LEADERBOARD_ID", 1234);
		GameObject g = Manager.Instance.stageManager().createPopup("result", true);
		Driver.Step(2);
		Assert.Equal(new[] { "1234.5", "150", "165", "+27", "Coin1.2倍!!", "1" }, new[] { "ResultDistance", "ResultHight", "ResultCoin", "ResultBonus", "ResultStar/Text", "ResultRankingDistance" }.Select(n => Play.Text(g, n)));
		Assert.True(g.transform.Find("ResultStar/star 2").gameObject.activeSelf);
		// Three stars without a nice landing count one perfect and show the failed landing text in
		// place of the height.
		f.resultStar = 3;
		f.niceLandingFlg = false;
		g = Manager.Instance.stageManager().createPopup("result", true);
		Driver.Step();
		Assert.Equal(1, UserData.starParfectCount);
		Assert.Equal("着陸失敗･･･", Play.Text(g, "ResultHight"));
	}

	[Fact]
	public void HeadItemLiftsWhileHeld()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		Rigidbody r = Still(f);
		HeadItemButtonUse u = Add<HeadItemButtonUse>();
		u.headItemButton = u.gameObject.AddComponent<HeadItemButton>();
		u.headItemButton.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
		// While kakkuReady is false, holding gives no lift.
		f.headItemCount = 0.1f;
		Driver.Step();
		Assert.Equal(0, r.velocity.y);
		f.kakkuReady = true;
		Driver.Step();
		// Each held frame lifts at 10 and uses 1/30 of the head item.
		Assert.Equal(10, r.velocity.y, 3);
		Assert.Equal(0.1f - 1 / 30f, f.headItemCount, 4);
		// Letting go sets the takekupota animator to speed 20, and the button is removed within
		// three frames.
		u.OnMouseDown();
		Assert.Equal(20, f.characterBody.transform.Find("face/takekupota").GetComponent<Animator>().speed);
		Driver.Step(3);
		Assert.True(u == null);
	}

	[Fact]
	public void ShotFiresFromTheBody()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		ShotButton s = Add<ShotButton>();
		s.transform.SetParent(f.touchDispTransform);
		(s.bulletObj = Resources.Load<GameObject>("FlyingAreaObj/HandganBullet")).AddComponent<GimicHandganBullet>();
		f.shotCount = 9;
		// x speed 250 is expected to give the bullet a start speed of 2.5.
		f.charRigidbody.velocity = new Vector3(250, 0);
		// Without kakkuReady the click fires nothing and the count stays at 9.
		s.OnClick();
		Assert.Equal(9, f.shotCount);
		f.kakkuReady = true;
		s.OnClick();
		Assert.Equal(8, f.shotCount);
		Assert.Equal(2.5f, f.characterBody.GetComponentInChildren<GimicHandganBullet>().startSpeed);
		Assert.Contains("heli_missile", Play.SEs());
	}

	[Fact]
	public void NewAreaPopupShowsTheUnlockedArea()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		NewAreaPopup n = Add<NewAreaPopup>();
		// With unlockStageNo still 0 no area popup appears.
		n.NewAreaCheck();
		Assert.Null(GameObject.Find("Popup_BossResult"));
		// Stage 2 together with the first boss row gives the popup with area 2's name and
		// description.
		f.unlockStageNo = 2;
		f.spownBossData = CSVManager.Instance.bossSpownSetting.GetRowList()[0];
		n.NewAreaCheck();
		GameObject p = GameObject.Find("DispTouch/Popup_BossResult");
		Assert.Equal("団地", Play.Text(p, "bg/AreaName"));
		Assert.Equal("団地が並ぶ町へ行けるようになった!!", Play.Text(p, "bg/Discription"));
	}

	[Fact]
	public void MapStreamsAroundTheBody()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		Transform m = f.mapCreater.transform;
		// The old blocks are kept so the ones destroyed after the jump to x 3000 can be counted.
		var old = m.Cast<Transform>().ToList();
		f.kakkuReady = true;
		Still(f).position = new Vector3(3000, 0);
		// While nowReady is false no blocks are added or removed.
		f.nowReady = false;
		Driver.Run(1.1f);
		Assert.Equal(13, m.childCount);
		f.nowReady = true;
		Driver.Run(1.1f);
		// Surviving blocks plus destroyed old ones is 23, that is 10 new blocks; those up to x
		// 5000 are active, and none are left behind x 1000.
		Assert.Equal(23, m.childCount + old.Count(t => t == null));
		Assert.All(m.Cast<Transform>(), t => Assert.Equal(t.position.x <= 5000, t.gameObject.activeSelf));
		Assert.DoesNotContain(m.Cast<Transform>(), t => t.position.x < 1000);
	}

	[Fact]
	public void TimersSlowMotionBgmAndSky()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		// Time stays at 0.3 scale through 29 frames and is back to 1 two frames later.
		f.slowMotion(0.3f, 0.3f);
		Driver.Step(29);
		Assert.Equal(0.3f, Time.timeScale);
		Driver.Step(2);
		Assert.Equal(1, Time.timeScale);
		Manager.Instance.soundManager().StopBGM();
		// The BGM timer does not count during Clush; after the change to Stop it needs the full 8
		// seconds, silent at 7.9 and playing at 8.1.
		f.characterStatus = CS.Clush;
		f.bgmPlayTimer(8, "flight");
		Driver.Run(9);
		Assert.False(Play.Bgm().isPlaying);
		f.characterStatus = CS.Stop;
		Driver.Run(7.9f);
		Assert.False(Play.Bgm().isPlaying);
		Driver.Run(0.2f);
		Assert.True(Play.Bgm().isPlaying);
		// A zero duration sets the sky colour at once.
		f.skyColorChange(Color.red, 0, 0);
		Assert.Equal(Color.red, f.mapCreater.skyObj.color);
	}

	[Fact]
	public void SceneryFollowsNightAndTheBody()
	{
		FlyingAreaSetting f = Enter();
		Driver.Step();
		Rigidbody r = Still(f);
		r.position = new Vector3(50, 20);
		f.kakkuReady = true;
		f.dayTime = FlyingAreaSetting.DayTime.Night;
		// Night with weather 4 and the body at (50, 20) is what the scenery pieces below are
		// expected to follow.
		UserData.lastWether = 4;
		TaiyouController tc = Add<TaiyouController>();
		tc.taiyouSet = new GameObject();
		(tc.night = new GameObject()).SetActive(false);
		Add<SkyStarCreate>().starObj = new GameObject();
		FakeLightColor l = Add<FakeLightColor>();
		l.gameObject.AddComponent<RawImage>();
		l.blue = true;
		l.blueLight = new Texture2D(1, 1);
		// The blue texture is expected once the switch-on point of 100 applies at night.
		l.switchOnPointNight = 100;
		GameObject g = new GameObject();
		// CreateCloud is configured while inactive and starts on activation, placing 3 clouds at
		// 0, 100 and 200.
		g.SetActive(false);
		CreateCloud cc = g.AddComponent<CreateCloud>();
		cc.createCount = 3;
		cc.xSpan = 100;
		cc.clouds = new[] { new GameObject() };
		g.SetActive(true);
		Sky sky = Add<Sky>();
		sky.taiyouController = tc;
		// FollowBody is expected 5 ahead of the body x of 50, and Kage, Move and Sky exactly at
		// it.
		Component[] follow = { Add<FollowBody>(), Add<Kage>(), Add<Move>(), sky };
		NewRecordLinePosition n = Add<NewRecordLinePosition>();
		RepeatMove rm = Add<RepeatMove>();
		SimpleMoveControl sm = Add<SimpleMoveControl>();
		sm.gameObject.AddComponent<CharacterController>();
		sm.gameObject.AddComponent<Animator>();
		Driver.Step(3);
		Assert.True(tc.night.activeSelf);
		Assert.False(tc.taiyouSet.activeSelf);
		Assert.Equal(100, GameObject.Find("SkyStarCreate").transform.childCount);
		Assert.Equal(l.blueLight, l.GetComponent<RawImage>().texture);
		Assert.Equal(new[] { 0f, 100, 200 }, g.transform.Cast<Transform>().Select(t => t.localPosition.x));
		Assert.Equal(new[] { 55f, 50, 50, 50 }, follow.Select(c => c.transform.position.x));
		Assert.Equal(1000, n.transform.position.y);
		Assert.Equal(0.1f, sm.transform.position.x, 4);
		// RepeatMove is expected at local x -23 after 1.2 seconds.
		Driver.Run(1.2f);
		Assert.Equal(-23, rm.transform.localPosition.x);
		// Outside night a new FakeLightColor is destroyed within one frame.
		f.dayTime = FlyingAreaSetting.DayTime.Afternoon;
		l = Add<FakeLightColor>();
		Driver.Step();
		Assert.True(l == null);
	}
}
