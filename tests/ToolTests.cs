/*
 * Covers settings, debug and sample components: volume sliders, the start sound, test-mode-only
 * objects, the debug coin, item, reset and stage buttons, sky darkening, CSV master data, the
 * table generator, and saved values surviving a reboot. Each test boots the game, usually switches
 * to test mode with Play.TestMode, and adds a component to a new GameObject. It then checks
 * UserData, PlayerPrefs, Driver.Log or scene state after driving frames or seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests
{
	[Fact]
	public void VolumeSlidersSaveAndApply()
	{
		Play.Boot();
		var p = StageManager.Instance.createPopup("option");
		var b = new SoundOnOffButton[2];
		var s = new Slider[2];
		for (int i = 0; i < 2; i++)
		{
			var o = p.transform.Find("Volume" + i).gameObject;
			// Each volume object is inactive while its button is added and wired, so the
			// enable-time setup reads type and slider and loads the saved 0.8.
			o.SetActive(false);
			b[i] = o.AddComponent<SoundOnOffButton>();
			// Index 0 drives the music volume and index 1 the sound-effect volume.
			b[i].type = (SoundOnOffButton.Type)i;
			s[i] = b[i].slider = o.GetComponent<Slider>();
			o.SetActive(true);
			Assert.Equal(0.8f, s[i].value);
		}
		s[0].value = 0.5f;
		b[0].OnClick();
		Assert.Equal(0.5f, UserData.BGMvolume);
		Assert.Equal(0.5f, Play.Bgm().volume);
		Assert.Equal("title", Play.Bgm().clip.name);
		s[1].value = 0.3f;
		b[1].OnClick();
		Assert.Equal(0.3f, UserData.SEvolume);
		// Saving the sound-effect volume leaves the music at 0.5.
		Assert.Equal(0.5f, Play.Bgm().volume);
		// Re-enabling the popup reloads the sliders from saved values, dropping the unsaved values
		// of 1.
		s[0].value = s[1].value = 1;
		p.SetActive(false);
		p.SetActive(true);
		Assert.Equal(new[] { 0.5f, 0.3f }, s.Select(x => x.value));
	}

	[Fact]
	public void StartSoundAtSavedVolume()
	{
		Play.Boot();
		UserData.SEvolume = 0.3f;
		new GameObject("se", typeof(PlaySE));
		Driver.Step();
		Assert.Equal(new[] { "gg2" }, Play.SEs());
		// The start sound must use the saved 0.3 on the manager's non-looping AudioSource.
		Assert.Equal(0.3f, Manager.Instance.GetComponents<AudioSource>().First(a => !a.loop).lastOneShotVolume);
	}

	[Fact]
	public void TestPanelKeptOnlyInTestMode()
	{
		Play.Boot();
		foreach (var m in new[] { Manager.Mode.ProductionMode, Manager.Mode.TestMode })
		{
			Manager.Instance.appMode = m;
			var a = new GameObject("panel", typeof(TestModeText));
			var c = new GameObject("child");
			c.transform.SetParent(a.transform);
			var r = new GameObject("reset", typeof(ResetData));
			Driver.Step();
			var k = m == Manager.Mode.TestMode;
			// Unity's bool conversion is false for destroyed objects: in production mode the
			// panel, its child and the reset object are gone after a frame, in test mode all three
			// remain.
			Assert.Equal(new[] { k, k, k }, new bool[] { a, c, r });
		}
	}

	[Fact]
	public void AddCoin()
	{
		Play.Boot();
		Play.TestMode();
		var d = new GameObject("d").AddComponent<DebugAddCoin>();
		// The default amount is 1000, and a set addCoin of 250 is added as is.
		d.Click();
		Assert.Equal(1000, UserData.coin);
		d.addCoin = 250;
		d.Click();
		Assert.Equal(1250, UserData.coin);
	}

	[Fact]
	public void GiveAllItems()
	{
		Play.Boot();
		Play.TestMode();
		UserData.coin = 500;
		UserData.unlockEquipment(2);
		Play.Own(3, 5, 1);
		var g = new GameObject("g").AddComponent<GetItemDebug>();
		// One push adds 1000000 coins, locks equipment 2 again, and sets items 1..11 to level 1
		// with no equipment; item 3, owned beforehand, stays first in the item list.
		g.push();
		Assert.Equal(1000500, UserData.coin);
		Assert.False(UserData.unlockEquipmentCheck(2));
		for (int i = 1; i < 12; i++)
		{
			var u = UserData.loadUserItemData(i);
			Assert.Equal((1, 0), (u.level, u.equipmentNo));
		}
		Assert.Equal("3,1,2,4,5,6,7,8,9,10,11", string.Join(",", UserData.loadGetItemList()));
		// A second push pays again but adds no duplicate items.
		g.push();
		Assert.Equal(2000500, UserData.coin);
		Assert.Equal(11, UserData.loadGetItemList().Length);
	}

	[Fact]
	public void ResetItems()
	{
		Play.Boot();
		Play.TestMode();
		var r = new GameObject("r").AddComponent<DebugReset>();
		for (int k = 0; k < 2; k++)
		{
			if (k == 1)
			{
				// The second pass resets after giving all items and equipping, which raises
				// Strangs to 4, so the reset must clear real data.
				new GameObject("g").AddComponent<GetItemDebug>().push();
				UserData.saveEquipmentItem(1, 1);
				Assert.Equal(4, UserData.loadEquipmentItemParam(Consts.ParamCategory.Strangs));
			}
			r.OnClick();
			for (int i = 1; i < 11; i++) Assert.Null(UserData.loadUserItemData(i));
			Assert.Null(UserData.loadGetItemList());
			Assert.Equal(0, UserData.loadEquipmentItemParam(Consts.ParamCategory.Strangs));
		}
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ClearStages()
	{
		Play.Boot();
		Play.TestMode();
		var d = new GameObject("d", typeof(DebugButton));
		for (int k = 0; k < 2; k++)
		{
			d.SendMessage("OnClick");
			Driver.Step();
			Assert.Equal(0, Manager.Instance.StageContainer.transform.childCount);
			Assert.Equal(0, Manager.Instance.UiContainer.transform.childCount);
		}
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ResetTraining()
	{
		Play.Boot();
		Play.TestMode();
		// Characters 1 and 2 both get training levels, a training time and stats.
		for (int c = 1; c < 3; c++)
		{
			UserData.saveTrainingLv(c, 1, 5);
			UserData.saveTrainingLv(c, 2, 3);
			UserData.saveTrainingTime(c, 1, "20300101000000");
			UserData.saveCharacterUserData(new CharacterData { id = c, strangs = 10, candle = 20, stamina = 5, speed = 5, controll = 5, attack = 3, best_distance = 1200, best_height = 300 });
		}
		// Only character 1 is reset: levels back to 1, times to "0" and stats to zero, while
		// character 2 keeps its values.
		new GameObject("r").AddComponent<ResetData>().Click();
		foreach (var m in Manager.Instance.menuDatas)
		{
			Assert.Equal(1, UserData.loadTrainingLv(1, m.menuId));
			Assert.Equal("0", UserData.loadTrainingTime(1, m.menuId));
		}
		var d = UserData.loadCharacterUserData(1);
		Assert.Equal(new float[] { 0, 0, 0, 0, 0, 0, 0, 0 }, new float[] { d.strangs, d.candle, d.stamina, d.speed, d.controll, d.attack, d.best_distance, d.best_height });
		Assert.Equal(5, UserData.loadTrainingLv(2, 1));
		Assert.Equal("20300101000000", UserData.loadTrainingTime(2, 1));
		Assert.Equal(10, UserData.loadCharacterUserData(2).strangs);
	}

	[Fact]
	public void DeleteAllSaves()
	{
		Play.Boot();
		Play.TestMode();
		UserData.coin = 500;
		new GameObject("r").AddComponent<ResetData>().DeleteAll();
		Assert.False(PlayerPrefs.HasKey("coin") || PlayerPrefs.HasKey("initSetting"));
		// The reboot after DeleteAll restores defaults: 0 coins and both volumes at 0.8.
		Play.Boot(false);
		Assert.Equal(0, UserData.coin);
		Assert.Equal((0.8f, 0.8f), (UserData.BGMvolume, UserData.SEvolume));
	}

	[Fact]
	public void DarkenSky()
	{
		Play.Boot();
		Play.TestMode();
		var f = new GameObject("FlyingArea");
		// The flying area is inactive, so only the sky and light wiring matter to the darkening.
		f.SetActive(false);
		var a = f.AddComponent<FlyingAreaSetting>();
		Manager.Instance.resetFlyingAreaSetting(a);
		var sky = new GameObject("Sky", typeof(SpriteRenderer));
		a.skyColor = sky.AddComponent<SkyColorChange>();
		var l = new GameObject("Directional light").AddComponent<Light>();
		Driver.Step();
		new GameObject("off").AddComponent<Off>().offClick();
		// Darkening sets the sky sprite to grey 80 / 255 and the light intensity to 0.1.
		Assert.Equal(new Color(80f / 255, 80f / 255, 80f / 255, 1), sky.GetComponent<SpriteRenderer>().color);
		Assert.Equal(0.1f, l.intensity);
	}

	[Fact]
	public void HogeLogs()
	{
		Play.Boot();
		new GameObject("h").AddComponent<Hoge>().OnClick();
		Assert.Equal("hoge", Driver.Log.Last());
	}

	[Fact]
	public void CountUpThenMessage()
	{
		Play.Boot();
		var c = new GameObject("c").AddComponent<CountUpTest>();
		c.text = c.gameObject.AddComponent<Text>();
		// The text stays empty for about two seconds, then counts from 0 to 100 within 1.6
		// seconds, logs value100 and opens a message popup.
		Driver.Run(1.9f);
		Assert.Equal("", c.text.text);
		while (c.text.text == "") Driver.Step();
		Assert.Equal("0", c.text.text);
		Driver.Run(1.6f);
		Assert.Equal("100", c.text.text);
		Assert.Contains("value100", Driver.Log);
		var m = Play.Ui("Popup_Message");
		Assert.Equal(new[] { "ok", "right", "ok" }, new[] { "bg/title/Text", "bg/Text", "bg/UnlockButton/Text" }.Select(x => Play.Text(m, x)));
	}

	[Fact]
	public void FollowCube()
	{
		Play.Boot();
		var cube = new GameObject("Cube");
		cube.AddComponent<Rigidbody>().useGravity = false;
		cube.transform.position = new Vector3(2, 4, 0);
		var t = new GameObject("t").AddComponent<Test>();
		t.transform.position = new Vector3(0, 7, 9);
		Driver.Step();
		// The follower takes the cube's x and keeps its z; moving the cube from y 4 to 1 moves it
		// from 7 to 4, keeping the 3-unit offset.
		Assert.Equal(new Vector3(2, 7, 9), t.transform.position);
		cube.transform.position = new Vector3(6, 1, 0);
		Driver.Step();
		Assert.Equal(new Vector3(6, 4, 9), t.transform.position);
	}

	[Fact]
	public void MasterDataLoads()
	{
		Play.Boot();
		var c = CSVManager.Instance;
		// Row counts of each table field in the order reflection returns them; the second pass
		// checks that loadAllFile reloads without changing counts.
		var rows = new[] { 10, 13, 15, 5, 6, 36, 70, 13, 20, 5 };
		for (int k = 0; k < 2; k++)
		{
			var t = typeof(CSVManager).GetFields().Where(f => f.FieldType.Name.EndsWith("Table")).Select(f => (dynamic)f.GetValue(c)).ToList();
			Assert.Equal(rows, t.Select(x => (int)x.NumRows()));
			Assert.All(t, x => Assert.True((bool)x.IsLoaded()));
			c.loadAllFile();
		}
		Assert.NotNull(c.itemSetting.Find_item_id("1"));
	}

	[Fact]
	public void GeneratorDemo()
	{
		Play.Boot();
		var d = new C2TDemo[2];
		for (int i = 0; i < 2; i++)
		{
			var o = new GameObject("demo", typeof(InputField), typeof(Text));
			d[i] = o.AddComponent<C2TDemo>();
			d[i].input = o.GetComponent<InputField>();
			d[i].output = o.GetComponent<Text>();
		}
		// Only the first demo has a CSV, whose text its start-up copies into the input; the second
		// has none and generates empty output.
		d[0].csv = Resources.Load<TextAsset>("CSV/sample");
		Driver.Step();
		Assert.Equal(d[0].csv.text, d[0].input.text);
		d[0].Generate();
		foreach (var s in new[] { "class SampleTable", "public string Year", "Find_Year", "FindAll_Year", "Find_Price", "FindAll_Price" }) Assert.Contains(s, d[0].output.text);
		// A plain header line is enough to produce one Find method per column.
		d[0].input.text = "id,name";
		d[0].Generate();
		Assert.Contains("Find_id", d[0].output.text);
		Assert.Contains("Find_name", d[0].output.text);
		d[1].Generate();
		Assert.Equal("", d[1].output.text);
	}

	[Fact]
	public void CsvSampleLogsPrice()
	{
		Play.Boot();
		var t = new GameObject("t").AddComponent<TestCsv>();
		t.aaa = Resources.Load<TextAsset>("CSV/sample");
		Driver.Step();
		// The sample's price is logged with two decimals.
		Assert.Equal("3000.00", Driver.Log.Last());
	}

	[Fact]
	public void SavedValuesSurviveRestart()
	{
		Play.Boot();
		// A missing key reads as an empty string and a coin balance of 0.
		Assert.Equal("", CacheDataStorage.Instance.getData("coin"));
		Assert.Equal(0, UserData.coin);
		Assert.Null(UserData.loadUserItemData(1));
		UserData.coin = 1500;
		UserData.SEvolume = 0.3f;
		// Both reboots must keep the saved coin balance and sound-effect volume.
		for (int k = 0; k < 2; k++)
		{
			Assert.Equal((1500, 0.3f), (UserData.coin, UserData.SEvolume));
			Play.Boot(false);
		}
	}
}
