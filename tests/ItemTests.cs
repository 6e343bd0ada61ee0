/*
 * Exercises the item and gacha screens from end to end. Each test boots a fresh game through
 * Play.Boot and seeds saved state through UserData and Play.Own. It then wires prefabs by hand,
 * drives clicks and frames through Driver, and checks saved strings, UI text, played sound effects
 * and spawned popups. Machine builds a gacha screen whose button, lever and coin emitter are
 * linked to one another, Box opens the item popup for one slot, and Slots numbers the three title
 * item boxes. Saved returns the raw per-item entry, which the assertions compare as
 * "id,level,slot".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests
{
	/// <summary>
	/// Reads the exact text the game stored for one item, so assertions see every field at once
	/// rather than parsed values.
	/// </summary>
	static string Saved(int id)
	{
		return PlayerPrefs.GetString("UserItemData_" + id);
	}

	static void Slots()
	{
		// The loop stops before 4, so ItemBox1 to ItemBox3 get slot numbers 1 to 3; tests that
		// read title slots call this before any frame refreshes them.
		for (int i = 1; i < 4; i++) Play.Ui("UI_Title/ItemBox" + i).GetComponent<ItemPopupCreate>().equipmentNo = i;
	}

	// Popup_Item の ScrollView/Content に ItemBoxCreate
	static ItemBoxCreate Box(int slot)
	{
		var b = StageManager.Instance.createPopup("item").transform.Find("ScrollView/Content").GetComponent<ItemBoxCreate>();
		b.equipmentNo = slot;
		b.itemBox = Play.Prefab("ItemBoxTile");
		// One frame lets the component build its tiles with the slot and tile prefab set above, so
		// callers can read the children as soon as Box returns.
		Driver.Step();
		return b;
	}

	// ガチャ画面: ボタン、レバー、コインの出口
	static GachaStartButton Machine(GachaStartButton.Type type)
	{
		var g = Object.Instantiate(Play.Prefab("UI_Gacha")).transform;
		var o = g.Find(type + "GachaButton").gameObject;
		// The object stays inactive while its links are filled and is switched back on at the end,
		// so OnEnable on its components runs again with every reference assigned.
		o.SetActive(false);
		var b = o.GetComponent<GachaStartButton>();
		b.type = type;
		b.text = g.Find("Label").GetComponent<Text>();
		b.anime = o.GetComponent<Animator>();
		b.fukidashi = g.Find("fukidashi").gameObject;
		var c = b.createGachaCoin = g.Find("Coins").GetComponent<CreateGachaCoin>();
		c.coin = Play.Prefab("coin");
		// Both the coin target and the emitter's fukidashi point at the button's fukidashi object,
		// so falling coins head for the object the button hides and shows.
		c.coinTarget = c.fukidashi = b.fukidashi;
		var l = b.lever = g.Find("Lever").GetComponent<GachaButton>();
		// The lever drives the button's Animator, not one of its own.
		l.gachaAnime = b.anime;
		l.capsule = l.GetComponent<Image>();
		l.nSara = new[] { Resources.Load<Sprite>("sara") };
		o.SetActive(true);
		return b;
	}

	[Fact]
	public void GachaButtonsChargeAndPullTheLever()
	{
		Play.Boot();
		UserData.coin = 1500;
		var n = Machine(GachaStartButton.Type.Nomal);
		// Seeding Random before the click makes the pull's random choices repeat on every run.
		Random.InitState(1);
		n.OnClick();
		// A normal pull costs 1000 coins here: 1500 before, 500 after.
		Assert.Equal(500, UserData.coin);
		Assert.False(n.createGachaCoin.limitFlg);
		Assert.Equal(1, UserData.totalGachaCount);
		// The first pull also clears the first gacha achievement and opens its unlock popup.
		Assert.Equal(Consts.AchievmentStatusType.Clear, UserData.loadAchivementStatus("moc.brideto.achiv.gacha1"));
		Assert.NotNull(GameObject.Find("Popup_AchievementUnlock"));
		// For a normal pull the lever's pool is every item whose reality is "N".
		Assert.Equal(CSVManager.Instance.itemSetting.FindAll_reality("N"), n.lever.itemList);
		Assert.Equal("gacha_rever", Play.SEs().Last());
		Assert.True(n.lever.nowGacha);

		var r = Machine(GachaStartButton.Type.Rare);
		// With no rare tickets the rare button is tinted grey (130 of 255 on each channel), and
		// clicking it does not start the lever.
		Assert.Equal(new Color(130f / 255f, 130f / 255f, 130f / 255f), r.GetComponent<Image>().color);
		r.OnClick();
		Assert.False(r.lever.nowGacha);
		UserData.gachaRareTicket = 2;
		// After the ticket count is changed directly, dispSet refreshes the button; the click then
		// spends one ticket (2 → 1) and the label shows what is left.
		r.dispSet();
		r.OnClick();
		Assert.Equal(1, UserData.gachaRareTicket);
		Assert.Contains("1枚", r.text.text);
		Assert.Equal(CSVManager.Instance.itemSetting.FindAll_reality("R"), r.lever.itemList);
		Assert.True(r.lever.nowGacha);

		// Clearing nowGacha lets the same button be pressed again. With 999 coins, one short of
		// the 1000 price, and appType changed, the coins stay, the total count still rises to 2,
		// and a message popup opens.
		n.lever.nowGacha = false;
		UserData.coin = 999;
		Manager.Instance.appType = Manager.AppType.Amazon;
		n.OnClick();
		Assert.Equal(999, UserData.coin);
		Assert.Equal(2, UserData.totalGachaCount);
		Assert.NotNull(GameObject.Find("Popup_Message"));
	}

	[Fact]
	public void DrawAddsOrLevelsTheItem()
	{
		Play.Boot();
		UserData.coin = 9000;
		// mailNo starts at 8 so the first draw can be seen moving it to 9.
		UserData.mailNo = 8;
		var n = Machine(GachaStartButton.Type.Nomal);
		// The result window is added to the lever and linked back to it, so wareta can read the
		// lever's item list.
		var w = n.lever.gameObject.AddComponent<GachaResultWindowCreate>();
		w.gachaButton = n.lever;
		GameObject res = null;
		// Each draw reseeds and pulls, then cuts the lever's list down to item 3 alone so the
		// result is fixed. playSECapsule and wareta then play the capsule sound and build a result
		// popup. The previous popup is renamed "old" before the lookup, so Find returns the new
		// one.
		System.Action draw = () => {
			Random.InitState(1);
			n.OnClick();
			n.lever.itemList = new List<ItemSettingTable.Row> { CSVManager.Instance.itemSetting.Find_item_id("3") };
			w.playSECapsule();
			w.wareta();
			if (res) res.name = "old";
			res = GameObject.Find("Popup_GachaResult");
		};
		draw();
		// The first draw of item 3 saves it at level 1 in slot 0 and shows the new-item panel with
		// its name.
		Assert.Equal("3,1,0", Saved(3));
		Assert.True(Play.On(res, "bg/NewItem"));
		Assert.Equal("スニーカー", Play.Text(res, "bg/NewItem/Name2"));
		Assert.Equal(new[] { "capsule", "gacha_popup" }, Play.SEs().Where(s => s == "capsule" || s == "gacha_popup"));
		Assert.Equal(9, UserData.mailNo);
		Assert.Equal(Consts.AchievmentStatusType.Clear, UserData.loadAchivementStatus("moc.brideto.achiv.gachaN"));
		Assert.False(n.lever.nowGacha);

		// If item 3 is already owned at level 2 in slot 1, the next draw becomes a level-up: the
		// saved level goes to 3, the slot stays 1, and the popup reads "Lv.2 → Lv.3".
		Play.Own(3, 2, 1);
		draw();
		Assert.Equal("3,3,1", Saved(3));
		Assert.Equal("Lv.2 → Lv.3", Play.Text(res, "bg/LevelUp/LevelUp"));

		// At level 5 the save does not change; the draw instead pays out one normal ticket, which
		// the button label then shows.
		Play.Own(3, 5, 1);
		draw();
		Assert.Equal("3,5,1", Saved(3));
		Assert.Equal(1, UserData.gachaTicket);
		Assert.Contains("1枚", n.text.text);

		// SR チケット: 開いたばかりの画面で 97..99 のどの目でも SR が出る
		var rolls = new HashSet<int>();
		var srNames = CSVManager.Instance.itemSetting.FindAll_reality("SR").Select(i => i.name).ToList();
		// rolls records what Random.Range(97, 100) yields right after each of twelve seeds. The
		// final count of 3 proves that seeds giving 97, 98 and 99 were all used. Reseeding before
		// OnClick replays that same state for the real pull.
		for (int seed = 0; seed < 12; seed++) {
			UserData.gachaSRareTicket = 1;
			// Each round gets a new machine with the ticket refilled to 1, so every pull starts
			// from a freshly opened screen.
			var sr = Machine(GachaStartButton.Type.SRare);
			sr.dispSet();
			Random.InitState(seed);
			rolls.Add(Random.Range(97, 100));
			Random.InitState(seed);
			sr.OnClick();
			var ws = sr.lever.gameObject.AddComponent<GachaResultWindowCreate>();
			ws.gachaButton = sr.lever;
			ws.wareta();
			res.name = "old";
			res = GameObject.Find("Popup_GachaResult");
			// Whichever panel the popup shows, the name in it must belong to an SR item.
			Assert.Contains(Play.Text(res, Play.On(res, "bg/NewItem") ? "bg/NewItem/Name2" : "bg/LevelUp/Name2"), srNames);
		}
		Assert.Equal(3, rolls.Count);
	}

	[Fact]
	public void CoinShowerRunsHalfASecond()
	{
		Play.Boot();
		UserData.coin = 1000;
		var n = Machine(GachaStartButton.Type.Nomal);
		var c = n.createGachaCoin;
		n.OnClick();
		// After four frames exactly one coin exists, and it aims at the button's fukidashi.
		Driver.Step(4);
		Assert.Equal(1, c.transform.childCount);
		Assert.Same(n.fukidashi, c.transform.GetChild(0).GetComponent<CoinFalldown>().coinTarget);
		// Half a second of game time ends the shower: limitFlg is set and the fukidashi is back
		// on. Three more frames then add no coins.
		Driver.Run(0.5f);
		Assert.True(c.limitFlg);
		Assert.True(n.fukidashi.activeSelf);
		int coins = c.transform.childCount;
		Driver.Step(3);
		Assert.Equal(coins, c.transform.childCount);

		// 2 回目のシャワーも 0.5 秒
		n.lever.nowGacha = false;
		UserData.coin = 1000;
		n.OnClick();
		// A new pull hides the fukidashi first, and 0.55 seconds brings it back, so the
		// half-second timer starts over for each shower.
		Assert.False(n.fukidashi.activeSelf);
		Driver.Run(0.55f);
		Assert.True(c.limitFlg);
		Assert.True(n.fukidashi.activeSelf);
	}

	[Fact]
	public void GachaEyesFollowTheTickets()
	{
		Play.Boot();
		// GachaMedama's fields are filled from the prefab's children; each later Step lets it
		// react to the ticket count.
		var t = Object.Instantiate(Play.Prefab("Medama")).transform;
		var m = t.GetComponent<GachaMedama>();
		m.fukidashi = t.GetComponent<Text>();
		m.migime = t.Find("migime").gameObject;
		m.hidarime = t.Find("hidarime").gameObject;
		m.migimeText = t.Find("migimeText").gameObject;
		m.hidarimeText = t.Find("hidarimeText").gameObject;
		// With tickets, both text objects show and both eye objects hide; at zero tickets the two
		// sets swap.
		UserData.gachaTicket = 2;
		Driver.Step();
		Assert.False(m.migime.activeSelf || m.hidarime.activeSelf);
		Assert.True(m.migimeText.activeSelf && m.hidarimeText.activeSelf);
		UserData.gachaTicket = 0;
		Driver.Step();
		Assert.True(m.migime.activeSelf && m.hidarime.activeSelf);
		Assert.False(m.migimeText.activeSelf || m.hidarimeText.activeSelf);
	}

	[Fact]
	public void TitleSlotsShowWornItems()
	{
		Play.Boot();
		// Item 2 at level 3 is worn in slot 1, so box 1 shows its icon and level "3", while box 2
		// shows neither.
		Play.Own(2, 3, 1);
		Slots();
		Driver.Step();
		var ui = Play.Ui("UI_Title");
		Assert.True(Play.On(ui, "ItemBox1/ItemIcon"));
		Assert.Equal("3", Play.Text(ui, "ItemBox1/Lv"));
		Assert.False(Play.On(ui, "ItemBox2/ItemIcon") || Play.On(ui, "ItemBox2/Lv"));
	}

	[Fact]
	public void SlotOpensItemBoxOrUnlock()
	{
		Play.Boot();
		Slots();
		// Slot 1 is open from the start and opens the item popup for that slot. Slot 2 instead
		// opens an unlock popup priced at 10000, with the same figure in its coin label.
		Play.Ui("UI_Title/ItemBox1").GetComponent<ItemPopupCreate>().OnClick();
		Assert.Equal(1, Play.Ui("Popup_Item/ScrollView/Content").GetComponent<ItemBoxCreate>().equipmentNo);
		Play.Ui("UI_Title/ItemBox2").GetComponent<ItemPopupCreate>().OnClick();
		var u = Play.Ui("Popup_Unlock");
		Assert.Equal(10000, u.transform.Find("bg/UnlockButton").GetComponent<UnlockButton>().price);
		Assert.Equal("10000", Play.Text(u, "bg/CoinCount"));
	}

	[Fact]
	public void ItemBoxListsAndSelects()
	{
		Play.Boot();
		// Two owned items make two tiles 110 apart on x, item 1 first, then item 2. The worn item
		// 2 (level 3) starts selected, so its level, its 1800 upgrade price and its id on the ok
		// button fill the panel.
		Play.Own(1, 1, 0);
		Play.Own(2, 3, 1);
		var b = Box(1);
		var p = Play.Ui("Popup_Item");
		var t = b.transform.Cast<Transform>().ToList();
		Assert.Equal(new[] { 0f, 110f }, t.Select(x => x.localPosition.x));
		Assert.Equal(new[] { "1", "3" }, t.Select(x => Play.Text(x.gameObject, "Lv")));
		Assert.Equal("3", Play.Text(p, "SelectItem/Lv"));
		Assert.Equal("1800", Play.Text(p, "SelectItem/ItemDescription/upgreadCostBg/upgreadPrice"));
		var ok = p.transform.Find("ok").GetComponent<EquipmentButton>();
		Assert.Equal((1, 2), (ok.equipmentNo, ok.item_id));
		var up = p.transform.Find("upgread").GetComponent<ItemUpgreadButton>();
		// The upgrade button holds the selected tile's level text, so an upgrade can update that
		// tile too.
		Assert.Same(t[1].Find("Lv").GetComponent<Text>(), up.lv);

		// Clicking item 1 plays selectItem and switches the price to 100 and the ok button to item
		// 1. Once item 1 is saved at level 5, the same click shows "Max Level" and disables
		// upgrading.
		t[0].GetComponent<ItemBoxButton>().OnClick();
		Assert.Equal("selectItem", Play.SEs().Last());
		Assert.Equal("100", Play.Text(p, "SelectItem/ItemDescription/upgreadCostBg/upgreadPrice"));
		Assert.Equal(1, ok.item_id);
		Play.Own(1, 5, 0);
		t[0].GetComponent<ItemBoxButton>().OnClick();
		Assert.Equal("Max Level", Play.Text(p, "SelectItem/ItemDescription/upgreadCostBg/upgreadPrice"));
		Assert.False(up.enableButton);
	}

	[Fact]
	public void UpgradeRaisesTheLevel()
	{
		Play.Boot();
		Slots();
		Play.Own(2, 3, 1);
		var b = Box(1);
		var p = Play.Ui("Popup_Item");
		var up = p.transform.Find("upgread").GetComponent<ItemUpgreadButton>();
		// 2000 coins pay the 1800 upgrade and leave 200. Level 4 then shows on the tile, the panel
		// and title slot 1, and the next price becomes 3200.
		UserData.coin = 2000;
		up.OnClick();
		Assert.Equal(200, UserData.coin);
		Assert.Equal("levelup", Play.SEs().Last());
		Assert.Equal("2,4,1", Saved(2));
		Assert.Equal("4", Play.Text(b.transform.GetChild(0).gameObject, "Lv"));
		Assert.Equal("4", Play.Text(p, "SelectItem/Lv"));
		Assert.Equal("3200", Play.Text(p, "SelectItem/ItemDescription/upgreadCostBg/upgreadPrice"));
		Assert.Equal("4", Play.Text(Play.Ui("UI_Title"), "ItemBox1/Lv"));

		// A second click cannot pay 3200 out of 200, so nothing is spent or saved and the add-coin
		// popup opens.
		up.OnClick();
		Assert.Equal(200, UserData.coin);
		Assert.Equal("2,4,1", Saved(2));
		Assert.NotNull(GameObject.Find("Popup_AddCoin"));
	}

	[Fact]
	public void EquipSwapsSameTypeAndCancelEmpties()
	{
		Play.Boot();
		Slots();
		// Item 13, worn in slot 3, is what shows takekupota on the model.
		Play.Own(1, 1, 0);
		Play.Own(4, 1, 1);
		Play.Own(13, 1, 3);
		UserData.mailNo = 9;
		// useChar is the model that HomeCharactorSetting dresses; it is checked again after each
		// change.
		var m = new GameObject("Character").AddComponent<HomeCharactorSetting>().useChar;
		Assert.True(Play.On(m, "body/face/takekupota"));
		var b = Box(2);
		// Selecting the first tile in slot 2's list and pressing ok moves item 1 into slot 2 and
		// takes item 4 out of slot 1. Title box 1 empties and box 2 fills.
		b.transform.GetChild(0).GetComponent<ItemBoxButton>().OnClick();
		var panel = Play.Ui("UI_Title/StatusPanel").transform;
		Play.Ui("Popup_Item/ok").GetComponent<EquipmentButton>().OnClick();
		Assert.Equal("4,1,0", Saved(4));
		Assert.Equal("1,1,2", Saved(1));
		Assert.Equal("equipment", Play.SEs().Last());
		Assert.Equal(10, UserData.mailNo);
		Assert.False(Play.On(Play.Ui("UI_Title"), "ItemBox1/ItemIcon"));
		Assert.True(Play.On(Play.Ui("UI_Title"), "ItemBox2/ItemIcon"));
		// The Strangs ItemValue fill ends 0.04 above the value fill, compared to four decimal
		// places.
		Assert.Equal(0.04f, panel.Find("Strangs/ItemValue").GetComponent<Image>().fillAmount - panel.Find("Strangs/value").GetComponent<Image>().fillAmount, 4);
		// The right hand's sprite becomes the one named "1".
		Assert.Equal("1", m.transform.Find("body/migi_ude_set/migi_jyouwan/migi_ude/migi_te").GetComponent<SpriteRenderer>().sprite.name);
		// The popup is gone one frame after equipping.
		Driver.Step();
		Assert.Null(GameObject.Find("Popup_Item"));

		// Cancel in slot 3 saves item 13 with slot 0, plays close and removes takekupota from the
		// model.
		Box(3);
		Play.Ui("Popup_Item/cancel").GetComponent<EquipmentButton>().OnClick();
		Assert.Equal("close", Play.SEs().Last());
		Assert.Equal("13,1,0", Saved(13));
		Assert.False(Play.On(m, "body/face/takekupota"));
	}

	[Fact]
	public void WornEquipmentDressesTheModel()
	{
		Play.Boot();
		// With three items worn, both parts paths show the sprite named "3", every wing renderer
		// is tinted 38/255 grey, and takekupota shows. The equipment achievement unlocks with
		// exactly one achievement sound.
		Play.Own(3, 1, 1);
		Play.Own(8, 1, 2);
		Play.Own(13, 1, 3);
		var m = new GameObject("Character").AddComponent<HomeCharactorSetting>().useChar;
		var parts = new[] { "body/hidari_ashi_set/hidari_futomomo/hidari_fukurahagi/hidari_ashi", "body/migi_ashi_set/migi_futomomo/migi_fukurahagi/migi_ashi" };
		var wings = new[] { "migi/nemoto", "migi/saki", "hidari/nemoto", "hidari/saki" }.Select(x => "body/WingPosition/Wing/Wing-" + x);
		System.Func<string, SpriteRenderer> r = x => m.transform.Find(x).GetComponent<SpriteRenderer>();
		Assert.All(parts, x => Assert.Equal("3", r(x).sprite.name));
		Assert.All(wings, x => Assert.Equal(new Color(38f / 255f, 38f / 255f, 38f / 255f), r(x).color));
		Assert.True(Play.On(m, "body/face/takekupota"));
		Assert.Equal(Consts.AchievmentStatusType.Clear, UserData.loadAchivementStatus("moc.brideto.achiv.equipment"));
		Assert.Single(Play.SEs(), "achievement_unlock");

		// Clearing all three slots and calling equipment directly brings back the "ashi" sprite
		// and white wings.
		for (int i = 1; i < 4; i++) UserData.saveEquipmentItem(i, 0);
		EquipmentDispController.equipment(m);
		Assert.All(parts, x => Assert.Equal("ashi", r(x).sprite.name));
		Assert.All(wings, x => Assert.Equal(Color.white, r(x).color));
	}

	[Fact]
	public void WornStrangsAddUp()
	{
		Play.Boot();
		// Items 2 and 1, worn in slots 1 and 2, add up to 25 Strangs.
		Play.Own(2, 5, 1);
		Play.Own(1, 2, 2);
		Assert.Equal(25, UserData.loadEquipmentItemParam(Consts.ParamCategory.Strangs));
		UserData.saveEquipmentItem(2, 0);
		Assert.Equal(0, UserData.loadEquipmentItemParam(1, Consts.ParamCategory.Strangs));
	}

	[Fact]
	public void ClosingRecountsBadges()
	{
		Play.Boot();
		// TitleBadges wires both title badges and returns the gacha one.
		MailBatchi gacha = Play.TitleBadges();
		var close = new GameObject().AddComponent<ItemPopupClose>();
		close.obj = StageManager.Instance.createPopup("item");
		// Closing with no tickets hides the gacha badge, plays close, refreshes the record label
		// to "0", and destroys the item popup on the next frame.
		close.OnClick();
		Assert.False(gacha.batchObj.activeSelf);
		Assert.Equal("close", Play.SEs().Last());
		Assert.Equal("0", Play.Text(Play.Ui("UI_Title"), "Record/MaxDistanse"));
		Driver.Step();
		Assert.Null(GameObject.Find("Popup_Item"));

		// With 1 normal and 2 rare tickets the gacha badge shows their sum, 3. obj can be any
		// object here; the recount still runs.
		UserData.gachaTicket = 1;
		UserData.gachaRareTicket = 2;
		close.obj = new GameObject();
		close.OnClick();
		Assert.True(gacha.batchObj.activeSelf);
		Assert.Equal("3", gacha.batchCountText.text);

		var x = StageManager.Instance.createPopup("item");
		// CloseItemPopup on the popup's own close child is reached through SendMessage, and the
		// popup is destroyed a frame later.
		x.transform.Find("close").gameObject.AddComponent<CloseItemPopup>().SendMessage("OnClick");
		Driver.Step();
		Assert.True(x == null);
	}
}
