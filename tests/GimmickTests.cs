/*
 * Tests gimmicks one by one on a stage built by hand. Fly creates the stage and character 1, wires
 * the rigidbody, body, touch display and status controller into FlyingAreaSetting, and registers
 * it with Manager. The static fas, chr and rb are overwritten on each Fly call, so every fact
 * calls Fly, directly or through Build, before using the helpers. Gim creates a resource under the
 * stage and returns a component of it; Hit sends a trigger or collision message with a collider;
 * Vel, Pop, Ach and Kids read the outcome. Map building, each gimmick type, helper components and
 * CSV tables are covered.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GimmickTests
{
	/// <summary>
	/// Set by Fly and read by every helper, so they always point at the latest stage.
	/// </summary>
	static FlyingAreaSetting fas;
	static GameObject chr;
	static Rigidbody rb;

	// 飛行エリアの代わり: キャラ(Caractor)とタッチ表示だけ (Start は走らせない)
	static void Fly()
	{
		Play.Boot();
		fas = Tools.Instance.createObject(Play.Prefab("Stage_FlyingArea"), Manager.Instance.StageContainer.transform).GetComponent<FlyingAreaSetting>();
		// The setting is disabled, so none of its frame callbacks run.
		fas.enabled = false;
		chr = Tools.Instance.createObject("Character/1", fas.transform);
		chr.tag = "Caractor";
		rb = fas.charRigidbody = chr.GetComponent<Rigidbody>();
		// With gravity off, the velocity that Vel checks changes only through the gimmicks.
		rb.useGravity = false;
		fas.characterBody = chr.transform.Find("body").gameObject;
		fas.touchDispTransform = fas.transform.Find("DispTouch");
		fas.charStatusController = chr.GetComponent<CharacterStatusController>();
		// The setting is registered so code that reaches it through Manager finds this one.
		Manager.Instance.resetFlyingAreaSetting(fas);
		// Attack 15 is the value the boss hp expectations are based on.
		Manager.Instance.nowSelectCharacterData.attack = 15;
		Driver.Step();
	}

	/// <summary>
	/// The Bits prefab is loaded again on each read and is used as the broken-pieces object.
	/// </summary>
	static GameObject Bits { get { return Resources.Load<GameObject>("FlyingAreaObj/Bits"); } }

	static T Gim<T>(string path, string child = null) where T : Component
	{
		Transform t = Tools.Instance.createObject(path, fas.transform).transform;
		// With no child path the component is taken from the created root.
		return (child == null ? t : t.Find(child)).GetComponent<T>();
	}

	static void Hit(Component g, Component by = null, string msg = "OnTriggerEnter")
	{
		// The collider defaults to the character's; pass `by` to hit with another object, such as
		// a missile or heli.
		g.SendMessage(msg, (by ?? chr.transform).GetComponent<Collider>());
	}

	static Vector3 V(float x, float y)
	{
		return new Vector3(x, y, 0);
	}

	static void Vel(float x, float y)
	{
		// Allows 1e-3 of error and prints the actual velocity on failure.
		Assert.True((rb.velocity - V(x, y)).magnitude < 1e-3f, rb.velocity.ToString());
	}

	static string Pop()
	{
		// Takes the newest Popup_Gimic and joins its text with the bonus coin text, for example
		// "...+10".
		GameObject p = fas.touchDispTransform.Cast<Transform>().Last(t => t.name == "Popup_Gimic").gameObject;
		return Play.Text(p, "BackgroundImage/GimicText") + Play.Text(p, "BackgroundImage/BonusCoin");
	}

	static bool Ach(string code)
	{
		return UserData.loadAchivementStatus("moc.brideto.achiv." + code) == Consts.AchievmentStatusType.Clear;
	}

	static int Kids(Component p, string name)
	{
		// Counts direct children only, by exact name.
		return p.transform.Cast<Transform>().Count(t => t.name == name);
	}

	static Component Missile()
	{
		GimicHeliMIssile m = Gim<GimicHeliMIssile>("FlyingAreaObj/Missile", "missile_01");
		m.tag = "Missile";
		return m;
	}

	static GimicHeli Heli()
	{
		// The brokenObj and tag are set on the loaded resource before Gim creates the heli, so the
		// new copy has them.
		Transform a = Resources.Load<GameObject>("Gimic/GimicHeli").transform.Find("attack_heli_a");
		a.GetComponent<GimicHeli>().brokenObj = Bits;
		a.tag = "Heli";
		return Gim<GimicHeli>("Gimic/GimicHeli", "attack_heli_a");
	}

	static Collision Ground()
	{
		return new Collision(new GameObject { tag = "Ground" }, Vector3.zero);
	}

	/// <summary>
	/// Besides the flags, the chips callback can replace Manager.mapChips before the map is built.
	/// </summary>
	static MapCreater Build(float best, System.Action chips = null)
	{
		Fly();
		// Weather 2 gives 3 × 15 = 45 clouds per house block.
		UserData.lastWether = 2;
		Manager.Instance.nowSelectCharacterData.best_distance = best;
		for (int i = 0; i < 6; i++)
		{
			MapChip c = Manager.Instance.mapChips[i].GetComponent<MapChip>();
			c.biome = (MapChip.Biome)i;
			c.mapChipData = new MapChipData { left = true, center = true, right = true, inside = true };
		}
		chips?.Invoke();
		MapCreater mc = Manager.Instance.mapCreater();
		mc.skyObj = fas.transform.Find("Sky").GetComponent<SpriteRenderer>();
		mc.stageLight = fas.transform.Find("Light").GetComponent<Light>();
		mc.executeMapCreate();
		Driver.Step();
		return mc;
	}

	[Fact]
	public void MapIsBuiltWithBossZombiesAndClouds()
	{
		var blocks = Build(1500).transform.Cast<Transform>().ToList();
		// 13 blocks: HouseTown, ApartTown, Road, then HouseTown and Road five times.
		Assert.Equal("HouseTown,ApartTown,Road" + string.Concat(Enumerable.Repeat(",HouseTown,Road", 5)), string.Join(",", blocks.Select(b => b.GetChild(0).name)));
		// A best distance of 1500 picks the first boss row and places GimicBoss1 at (1000, 50, 0)
		// with spawn distance 1000.
		Assert.Same(CSVManager.Instance.bossSpownSetting.GetAt(0), fas.spownBossData);
		GameObject boss = GameObject.Find("GimicBoss1");
		Assert.True(boss.transform.position == new Vector3(1000, 50, 0));
		Assert.Equal(1000, boss.GetComponent<GimicBoss>().bossSpownDistance);
		foreach (Transform b in blocks.Where(b => b.GetChild(0).name == "HouseTown"))
		{
			// Each house block has 1 or 2 zombies with y from 0 to 10, and two are at least 10
			// apart in x.
			var z = b.Cast<Transform>().Where(t => t.name == "GimicZombiesWoman").Select(t => t.position).ToList();
			Assert.InRange(z.Count, 1, 2);
			Assert.All(z, p => Assert.InRange(p.y, 0, 10));
			Assert.True(z.Count == 1 || System.Math.Abs(z[0].x - z[1].x) >= 10);
			Assert.Equal(3 * new[] { 0, 5, 15, 30, 50 }[UserData.lastWether], b.Cast<Transform>().Count(t => t.name.StartsWith("cloud")));
		}

		// With best distance 900 there is no boss row and no boss.
		Build(900);
		Assert.Null(fas.spownBossData);
		Assert.Null(GameObject.Find("GimicBoss1"));
	}

	[Fact]
	public void TownChipsFitTheirCells()
	{
		// 家の町のチップを、置ける升の名前の旗だけを持つ4つにする
		string[] cells = { "left", "center", "right", "inside" };
		// Drops the first chip and adds four, each setting by reflection only the MapChipData
		// field named like the chip.
		MapCreater mc = Build(900, () => Manager.Instance.mapChips = Manager.Instance.mapChips.Skip(1).Concat(cells.Select(n =>
		{
			MapChip c = Resources.Load<GameObject>("MapChip/" + n).AddComponent<MapChip>();
			typeof(MapChipData).GetField(n).SetValue(c.mapChipData, true);
			return c.gameObject;
		})).ToArray());
		foreach (Transform b in mc.transform)
		{
			var chips = b.Cast<Transform>().Where(t => cells.Contains(t.name)).ToList();
			if (chips.Count == 0) continue;
			float x0 = chips.Min(t => t.position.x), x1 = chips.Max(t => t.position.x), z0 = chips.Min(t => t.position.z);
			// Within a block, chips set deeper in z must be inside; of the rest, the lowest x is
			// left, the highest right, and the others center.
			Assert.All(chips, t => Assert.Equal(t.position.z > z0 ? "inside" : t.position.x == x0 ? "left" : t.position.x == x1 ? "right" : "center", t.name));
		}
	}

	[Fact]
	public void ZombieBreaksAndBouncesByDamage()
	{
		Fly();
		GimicZombi Z() { GimicZombi z = Gim<GimicZombi>("Gimic/GimicZombiesWoman"); z.brokeObj = Bits; return z; }
		GimicZombi zombi = Z();
		// A hit at (60, 10) bounces to (45, 25), sets a one-second clash, pays 10 and drops 20
		// Bits; the zombie is gone next frame.
		rb.velocity = V(60, 10);
		Hit(zombi);
		Vel(45, 25);
		Assert.Equal(1f, fas.charStatusController.zombiClashTimer);
		Assert.Equal("ゾンビ破壊!!+10", Pop());
		Assert.Equal(20, Kids(fas, "Bits"));
		Assert.True(Ach("zombi"));
		Assert.Equal(new[] { "zombi_hit", "achievement_unlock" }, Play.SEs());
		Driver.Step();
		Assert.True(zombi == null);

		// A harder hit at (90, 20) gives (100, 60).
		rb.velocity = V(90, 20);
		Hit(Z());
		Vel(100, 60);
		// With gimicActive false the body keeps its speed, but the zombie still pays: 3 hits × 10
		// = 30.
		fas.gimicActive = false;
		rb.velocity = V(90, 20);
		Hit(zombi = Z());
		Vel(90, 20);
		Assert.Equal(30, fas.resultCoin);
		Driver.Step();
		Assert.True(zombi == null);

		// A missile hit explodes the zombie and pays 10 more, 40 in all.
		Hit(Z(), Missile());
		Assert.Equal(1, Kids(fas, "Big Bang"));
		Assert.Contains("heli_bom", Play.SEs());
		Assert.True(Ach("heli_to_zombi"));
		Assert.Equal(40, fas.resultCoin);
	}

	[Fact]
	public void CarsLaunchTheCharacterAndBreak()
	{
		Fly();
		GimicCar C() { GimicCar c = Gim<GimicCar>("Gimic/GimicCarRed", "car"); c.brokenObj = Bits; return c; }
		// A car hit at (50, -10) launches to (95, 61) and pays 10.
		rb.velocity = V(50, -10);
		Hit(C());
		Vel(95, 61);
		Assert.Equal("車ジャンプ!!+10", Pop());
		Assert.True(Ach("car"));
		Driver.Step();
		Assert.Null(GameObject.Find("GimicCarRed"));

		GimicGomicar g = Gim<GimicGomicar>("Gimic/GimicGomicar", "car");
		g.brokenObj = Bits;
		rb.velocity = V(50, -10);
		Hit(g);
		Vel(95, 61);
		Assert.Equal("ゴミ収集車ジャンプ!!+20", Pop());

		// A heli hitting a car clears heli_to_car and pays 10; the Bits now total 80.
		Hit(C(), Heli());
		Assert.True(Ach("heli_to_car"));
		Assert.Equal(80, Kids(fas, "Bits"));
		// With gimicActive false the car only breaks: speed unchanged, 10 more, total 10 + 20 + 10
		// + 10 = 50.
		fas.gimicActive = false;
		rb.velocity = V(50, -10);
		Hit(C());
		Vel(50, -10);
		Assert.Equal("車破壊!!+10", Pop());
		Assert.Equal(50, fas.resultCoin);
	}

	[Fact]
	public void CoinPaysTheCharacterButNotAMissile()
	{
		Fly();
		GimicCoin c = Gim<GimicCoin>("Gimic/GimicCoin");
		// A missile touching the coin pays nothing; only the character takes the 25.
		Hit(c, Missile());
		Assert.Equal(0, fas.resultCoin);
		Hit(c);
		Assert.Equal("Coin Get!!+25", Pop());
		Assert.Equal(25, fas.resultCoin);
		Assert.Equal(new[] { "coin" }, Play.SEs());
		Driver.Step();
		Assert.True(c == null);
	}

	[Fact]
	public void CrowTurnsTheCharacterIntoACrowInNormalModeOnly()
	{
		Fly();
		Play.Own(11, 1, 1);
		GimicClow c = Gim<GimicClow>("Gimic/GimicClow");
		// In Heli mode the crow has no effect; in Nomal mode it pays 10 and gives crow mode for
		// 5.5 seconds with this item owned.
		fas.nowCharacterMode = FlyingAreaSetting.CharacterMode.Heli;
		Hit(c);
		Assert.Equal(0, fas.resultCoin);
		fas.nowCharacterMode = FlyingAreaSetting.CharacterMode.Nomal;
		Hit(c);
		Assert.Equal("カラスゲット!!+10", Pop());
		Assert.Equal(FlyingAreaSetting.CharacterMode.Clow, fas.nowCharacterMode);
		Assert.Equal(5.5f, fas.characterChangeTime);
		Assert.True(Ach("clow"));
		Assert.Contains("clow", Play.SEs());
	}

	[Fact]
	public void UpWindPaysOnceAndPushesOnEveryStay()
	{
		Fly();
		// Each call creates a wind with power (0, 300) and sends one stay.
		GimicWing W() { GimicWing w = Gim<GimicWing>("Gimic/GimicWing"); w.wingPower = V(0, 300); Hit(w, null, "OnTriggerStay"); return w; }
		Hit(W(), null, "OnTriggerStay");
		// After two stays the speed is (0, 20), but the bonus, SE and achievement come only once.
		Vel(0, 20);
		Assert.Equal("つむじ風ボーナス!!+15", Pop());
		Assert.Equal(1, Play.SEs().Count(s => s == "up_wind"));
		Assert.True(Ach("upWing"));

		// A second wind with this item owned still pushes to (0, 20) but adds no coin.
		Play.Own(9, 1, 1);
		W();
		Vel(0, 20);
		Assert.Equal(15, fas.resultCoin);
	}

	[Fact]
	public void BombHoldsTheCharacterThenLaunches()
	{
		Fly();
		GimicAplin a = Gim<GimicAplin>("Gimic/GimicAplin", "bomb");
		rb.velocity = V(30, 5);
		// The bomb hit starts bakuha and blocks touches.
		Hit(a);
		Assert.True(a.transform.parent.GetComponent<Animator>().GetBool("bakuha"));
		Assert.True(fas.nowTouchBlockFlg);
		rb.velocity = V(10, 10);
		// The body is held still for 8 frames, and the ApplinBom appears within the next 2.
		Driver.Step(8);
		Vel(0, 0);
		Assert.Equal(0, Kids(a.transform.parent, "ApplinBom"));
		Driver.Step(2);
		Assert.Equal(1, Kids(a.transform.parent, "ApplinBom"));
		// The launch keeps the x speed of the hit, 30, with 200 upward, and then frees touches and
		// removes the bomb.
		Driver.Step(30);
		Vel(30, 200);
		Assert.False(fas.nowTouchBlockFlg);
		Assert.Contains("aplinbom", Play.SEs());
		Assert.True(a == null);

		// With gimicActive false the bomb is gone after 1.5 seconds and does not launch the body.
		fas.gimicActive = false;
		Hit(a = Gim<GimicAplin>("Gimic/GimicAplin", "bomb"));
		Driver.Run(1.5f);
		Vel(0, 0);
		Assert.True(a == null);
	}

	[Fact]
	public void HeliIsBoardedFiresMissilesAndIsReleasedWhenBroken()
	{
		Fly();
		GimicHeli h = Heli();
		// While inactive the heli only plays heli_enter.
		fas.gimicActive = false;
		Hit(h);
		Assert.Equal(new[] { "heli_enter" }, Play.SEs());
		fas.gimicActive = true;
		rb.velocity = V(40, 12);
		// Boarding doubles x speed (40 to 80), pays 10 and gives 20 seconds of Heli mode with the
		// body hidden and gimmicks off.
		Hit(h);
		Assert.False(fas.gimicActive);
		Vel(80, 12);
		Assert.Equal("ヘリ操縦!!+10", Pop());
		Assert.True(Ach("heli_entry"));
		Assert.Equal(FlyingAreaSetting.CharacterMode.Heli, fas.nowCharacterMode);
		Assert.Equal(20f, fas.characterChangeTime);
		Assert.False(fas.characterBody.activeSelf);
		// After 1.1 seconds the world heli is gone and one missile flies at 0.8; hitting the
		// ground plays heli_bom.
		Driver.Run(1.1f);
		Assert.True(h == null);
		GimicHeliMIssile m = fas.transform.Cast<Transform>().Single(t => t.name == "Missile").Find("missile_01").GetComponent<GimicHeliMIssile>();
		Assert.Equal(0.8f, m.startSpeed, 4);
		m.SendMessage("OnCollisionEnter", Ground());
		Assert.Equal("heli_bom", Play.SEs().Last());

		// Breaking the character's heli ends Heli mode, turns gimmicks back on, shows the body,
		// and then removes the missile and the heli.
		GimicHeli mine = chr.transform.Find("GimicHeli/attack_heli_a").GetComponent<GimicHeli>();
		mine.brokenHeli();
		Assert.Equal(FlyingAreaSetting.CharacterMode.Nomal, fas.nowCharacterMode);
		Assert.True(fas.gimicActive && fas.characterBody.activeSelf);
		Assert.Equal(10, fas.resultCoin);
		Driver.Step();
		Assert.True(m == null && mine == null);
	}

	[Fact]
	public void BossClashesThenBreaksAndUnlocksTheNextArea()
	{
		Fly();
		fas.spownBossData = CSVManager.Instance.bossSpownSetting.GetAt(0);
		// Of the two kaze objects, the one at x 500 is removed when the boss at 1000 starts, and
		// the one at 1100 stays.
		GameObject near = new GameObject { tag = "kaze" }, far = new GameObject { tag = "kaze" };
		near.transform.position = V(500, 0);
		far.transform.position = V(1100, 0);
		GimicBoss B()
		{
			GameObject o = Tools.Instance.createObject("Gimic/GimicBoss1", fas.transform);
			o.transform.position = V(1000, 50);
			GimicBoss b = o.GetComponent<GimicBoss>();
			b.brokeObj = Bits;
			b.coinObj = Resources.Load<GameObject>("FlyingAreaObj/BossCoin");
			b.bossSpownDistance = 1000;
			return b;
		}
		GimicBoss boss = B();
		Driver.Step();
		Assert.True(near == null && far != null);
		// A weak hit at (300, -50) leaves hp 635 and crashes the character.
		rb.velocity = V(300, -50);
		Hit(boss);
		Assert.Equal(635f, boss.hp);
		Assert.Equal(FlyingAreaSetting.CharacterStatus.Clush, fas.characterStatus);
		Assert.Equal("boss_fail", Play.SEs().Last());

		// The breaking hit keeps a higher unlocked biome (3) and unlocks no stage, slows time to
		// 0.3, saves the boss distance 1000, pays 10 and raises mailNo from 11 to 12.
		UserData.unlockBiomeId = 3;
		UserData.mailNo = 11;
		fas.bossInfoPopup = new GameObject();
		boss.hp = 100;
		rb.velocity = V(80, -30);
		Hit(boss);
		Assert.Equal(3, UserData.unlockBiomeId);
		Assert.Equal(0, fas.unlockStageNo);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal(1000, UserData.bossSpownDistance);
		Assert.Equal("Boss破壊!!+10", Pop());
		Assert.Equal(12, UserData.mailNo);
		Driver.Step();
		Assert.True(fas.bossInfoPopup == null && boss == null);
		// The break drops 10 Bits and 10 BossCoin, and removes the boss and its info popup.
		Assert.Equal(10, Kids(fas, "Bits"));
		Assert.Equal(10, Kids(fas, "BossCoin"));

		// From biome 0 the break unlocks biome 2 and sets unlockStageNo to 2.
		UserData.unlockBiomeId = 0;
		boss = B();
		boss.hp = 100;
		Hit(boss);
		Assert.Equal(2, UserData.unlockBiomeId);
		Assert.Equal(2, fas.unlockStageNo);
	}

	[Fact]
	public void BulletFliesAtTwiceTheCharacterSpeedUntilGround()
	{
		Fly();
		rb.velocity = V(100, 10);
		GimicHandganBullet b = Gim<GimicHandganBullet>("FlyingAreaObj/Bullet");
		Driver.Step();
		// The bullet flies at twice the character's x speed: 2 × 100 = 200.
		Assert.Equal(200f, b.GetComponent<Rigidbody>().velocity.x);
		// Touching the character does not remove it; only ground contact explodes and removes it.
		b.SendMessage("OnCollisionEnter", new Collision(chr, Vector3.zero));
		Driver.Step();
		Assert.True(b != null);
		b.SendMessage("OnCollisionEnter", Ground());
		Assert.Equal(new[] { "heli_bom" }, Play.SEs());
		Driver.Step();
		Assert.True(b == null);
	}

	[Fact]
	public void PickUpCarTakesTheCharacterAfterItsEvent()
	{
		Fly();
		GameObject shadow = chr.transform.Find("shadow").gameObject;
		PickUpCarStop car = Gim<PickUpCarStop>("FlyingAreaObj/PickUpCar");
		// The car has no effect before its event; afterwards shadow and body hide and the restart
		// timer starts just under 2.
		Driver.Step(16);
		Assert.True(shadow.activeSelf && fas.characterBody.activeSelf);
		car.pickUpCarStop();
		Driver.Step(16);
		Assert.False(shadow.activeSelf || fas.characterBody.activeSelf);
		Assert.InRange(fas.restartTimer, 1.9f, 1.99f);
		Assert.True(car.GetComponent<Animator>().GetBool("pickupchar"));
	}

	[Fact]
	public void HelpersThrowStopMoveAndRemove()
	{
		Fly();
		BrokenGimic bits = Gim<BrokenGimic>("FlyingAreaObj/Bits");
		bits.power = 10;
		bits.GetComponent<Rigidbody>().useGravity = false;
		AutoDestroy auto = Gim<AutoDestroy>("FlyingAreaObj/Fx");
		auto.time = 0.25f;
		MoveZombi walker = Gim<MoveZombi>("FlyingAreaObj/Walker");
		// A frame is 1/30 second: 7 frames (0.233) are under the 0.25 lifetime and 8 frames
		// (0.267) are over it.
		Driver.Step(7);
		Assert.True(auto != null);
		Driver.Step();
		Assert.True(auto == null);
		Vector3 v = bits.GetComponent<Rigidbody>().velocity;
		// The bits fly with random x from -10 to 80 and y from 10 to 15.
		Assert.InRange(v.x, -10, 80);
		Assert.InRange(v.y, 10, 15);
		// After 30 frames in all, one second, the walker has moved about 1.
		Driver.Step(22);
		Assert.InRange(walker.transform.position.x, 0.99f, 1.01f);

		AnimeStop stop = new GameObject().AddComponent<AnimeStop>();
		Animator anim = stop.gameObject.AddComponent<Animator>();
		GameObject tap = new GameObject("TouchDisp");
		tap.transform.SetParent(stop.transform);
		// animeStop zeroes the animator speed and removes the TouchDisp child; calling it again
		// zeroes the speed again.
		stop.animeStop();
		Driver.Step();
		Assert.True(anim.speed == 0 && tap == null);
		anim.speed = 1;
		stop.animeStop();
		Assert.Equal(0, anim.speed);

		AnimeDestroy del = new GameObject().AddComponent<AnimeDestroy>();
		del.destroyObj = tap = new GameObject();
		// doDestroy removes its target, and comboDestory removes the combo popup, without logging
		// errors.
		del.doDestroy();
		ComboDestory combo = Gim<ComboDestory>("Stage/Popup_Combo");
		combo.Stop();
		Assert.Equal(0, combo.GetComponent<Animator>().speed);
		combo.comboDestory();
		Driver.Step();
		Assert.True(tap == null && combo == null);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TablesLoadAndFind()
	{
		Play.Boot();
		CSVManager c = CSVManager.Instance;
		c.loadAllFile();
		// The gimmick table has 13 rows, 4 of them for slot "1", and the biome table has 7
		// HouseTown slots.
		Assert.Equal(13, c.gimicSetting.NumRows());
		Assert.Equal(4, c.gimicSetting.FindAll_slotId("1").Count);
		Assert.Equal(7, c.biomeSlotSetting.FindAll_biome("HouseTown").Count);
		Assert.Equal("団地", c.areadata.Find_area_id("2").name);
		// GetAt with an index one past the end returns null.
		Assert.Null(c.areadata.GetAt(c.areadata.NumRows()));
	}
}
