/*
 * Drives the training screen end to end through the game's own components and checks the saved
 * user data, on-screen text and sound effects after each step. Select boots the game and selects
 * character 1. Open builds a row template, lets TrainingMenuCreate copy it into a "training" popup
 * and returns the rows. Queue2 starts menu 1 and queues menu 2. Run times are stored with the F
 * format, so checks of seconds remaining use ranges or prefixes to allow for clock ticks during a
 * test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainingTests
{
	/// <summary>
	/// Stored end times use this format, which has one-second resolution.
	/// </summary>
	const string F = "yyyyMMddHHmmss";

	// 起動してキャラ1を選ぶ(タイトルのステータス欄のように)
	static void Select()
	{
		Play.Boot();
		// Calling OnEnable by hand fills in the title status panel so that a character is selected
		// before any training data is read.
		GameObject.Find("UI_Title").transform.Find("StatusPanel").GetComponent<ClipBoradDispController>().OnEnable();
	}

	// トレーニングのポップアップを開いて行を作る
	static TrainingButton[] Open(out GameObject popup)
	{
		Select();
		GameObject row = Play.Prefab("TrainingMenu");
		// The prefab carries no TrainingButton, so the component is added here and its four state
		// objects are wired by child name. Exactly one of the four is expected to be active for
		// each row's state.
		TrainingButton b = row.AddComponent<TrainingButton>();
		b.Nomal = row.transform.Find("Nomal").gameObject;
		b.NowTraining = row.transform.Find("NowTraining").gameObject;
		b.Complite = row.transform.Find("Complite").gameObject;
		b.Queue = row.transform.Find("Queue").gameObject;
		popup = Manager.Instance.stageManager().createPopup("training");
		popup.AddComponent<TrainingMenuCreate>().menuObj = row;
		// One frame lets TrainingMenuCreate build its rows before they are collected.
		Driver.Step();
		return popup.GetComponentsInChildren<TrainingButton>();
	}

	// メニュー1を始めて、メニュー2を並べる
	static TrainingButton[] Queue2()
	{
		TrainingButton[] rows = Open(out _);
		// With 500 coins, menu 1 costs 100 and menu 2 costs 200, which leaves 200.
		UserData.coin = 500;
		rows[0].Click();
		rows[1].Click();
		return rows;
	}

	static double Left(int menu)
	{
		// Seconds until the stored end time of the given menu for character 1. This is negative
		// once that end time has passed.
		return (Tools.Instance.createDateTimeFormat(UserData.loadTrainingTime(1, menu)) - DateTime.Now).TotalSeconds;
	}

	static string T(TrainingButton b, string path)
	{
		return Play.Text(b.gameObject, path);
	}

	[Fact]
	public void OpeningTheListDrawsOneReadyRowPerMenu()
	{
		TrainingButton[] rows = Open(out _);
		// Opening the list is expected to ask for iOS notification permission once.
		Assert.Equal(1, IOSNotificationController.instance.PermissionRequestCount);
		Assert.Equal(6, rows.Length);
		Assert.True(rows[0].Nomal.activeSelf);
		Assert.False(rows[0].NowTraining.activeSelf || rows[0].Complite.activeSelf || rows[0].Queue.activeSelf);
		Assert.Equal("100", T(rows[0], "Nomal/Coin/CoinCount"));
		Assert.Equal("200", T(rows[1], "Nomal/Coin/CoinCount"));
		Assert.Equal("Lv.1", T(rows[0], "Lv"));
		Assert.Equal(Manager.Instance.menuDatas[0].title, T(rows[0], "Title"));
		Assert.Equal(Manager.Instance.menuDatas[0].description, T(rows[0], "Description"));
		Assert.Equal(60, rows[0].needTime);
		Assert.Equal(30, rows[1].needTime);

		UserData.saveTrainingLv(1, 2, 20);
		rows[1].dispSetting();
		// Level 20 counts as the cap, so the cost label is replaced.
		Assert.Equal("MAX Level", T(rows[1], "Nomal/Coin/CoinCount"));
	}

	[Fact]
	public void StartingATrainingPaysAndRuns()
	{
		TrainingButton[] rows = Open(out _);
		UserData.coin = 99;
		rows[0].Click();
		Assert.NotNull(Play.Ui("Popup_AddCoin"));
		// With 99 coins against a cost of 100, the default app type offers coin purchase and
		// Amazon shows a plain message. Neither path charges coins or writes an end time or a
		// queue entry.
		Manager.Instance.appType = Manager.AppType.Amazon;
		rows[0].Click();
		Assert.NotNull(Play.Ui("Popup_Message"));
		Assert.Equal(99, UserData.coin);
		Assert.Equal("", UserData.loadTrainingTime(1, 1) + UserData.loadTrainingQueue(1));

		UserData.coin = 500;
		rows[0].Click();
		Assert.Equal(400, UserData.coin);
		Assert.Equal("trainingSelect", Play.SEs().Last());
		// The end time is now plus needTime 60, so only a little of it has elapsed.
		Assert.InRange(Left(1), 58, 60);
		Assert.Equal("1", UserData.loadTrainingQueue(1));
		Assert.True(rows[0].NowTraining.activeSelf);
		Assert.False(rows[0].Nomal.activeSelf);
		Assert.Equal("Lv.2", T(rows[0], "NowTraining/NewLv"));
		Assert.Equal("59秒", T(rows[0], "NowTraining/Time/TimeCount"));
	}

	[Fact]
	public void ASecondTrainingQueuesAfterTheFirst()
	{
		TrainingButton[] rows = Queue2();
		Assert.Equal(200, UserData.coin);
		// The queued menu ends needTime 30 after the running one, so its end is about now + 90 s.
		Assert.Equal(Tools.Instance.createDateTimeFormat(UserData.loadTrainingTime(1, 1)).AddSeconds(30).ToString(F), UserData.loadTrainingTime(1, 2));
		Assert.Equal("1,2", UserData.loadTrainingQueue(1));
		Assert.True(rows[1].Queue.activeSelf);
		Assert.Equal("Lv.2", T(rows[1], "Queue/NewLv"));
		Assert.Equal("1 Queue", T(rows[1], "Queue/Time/TimeCount"));

		// A second click on a running row or a queued row charges nothing and changes nothing.
		rows[0].Click();
		rows[1].Click();
		Assert.Equal(200, UserData.coin);
		Assert.Equal("1,2", UserData.loadTrainingQueue(1));

		// 二度並んだ id は最初の一つだけ消え、並んでいない id では何も変わらない
		UserData.addTrainingQueue(1, 1);
		UserData.deleteOneTrainingQueue(1, 1);
		Assert.Equal("2,1", UserData.loadTrainingQueue(1));
		UserData.deleteOneTrainingQueue(1, 3);
		UserData.deleteOneTrainingQueue(1, 2);
		UserData.deleteOneTrainingQueue(1, 3);
		Assert.Equal("1", UserData.loadTrainingQueue(1));
	}

	[Fact]
	public void AFinishedTrainingCompletesAndTheNextRuns()
	{
		TrainingButton[] rows = Queue2();
		UserData.saveTrainingTime(1, 1, DateTime.Now.AddSeconds(10).ToString(F));
		// A tick of a little over one second refreshes the countdown from about 10 s to 8 or 9.
		Driver.Run(1.1f);
		Assert.True(rows[0].NowTraining.activeSelf);
		Assert.Matches("^[89]秒$", T(rows[0], "NowTraining/Time/TimeCount"));

		UserData.saveTrainingTime(1, 1, DateTime.Now.AddSeconds(-1).ToString(F));
		Driver.Run(3);
		Assert.True(rows[0].Complite.activeSelf);
		Assert.False(rows[0].NowTraining.activeSelf);
		Assert.Equal("Lv.2", T(rows[0], "Complite/NewLv"));
		// "-1" marks a finished but uncollected training. The queue head then moves to menu 2,
		// whose end is still about now + 90 s, so it shows 1分2x after about 3 s.
		Assert.Equal("-1", UserData.loadTrainingTime(1, 1));
		Assert.Equal("2", UserData.loadTrainingQueue(1));
		Assert.True(rows[1].NowTraining.activeSelf);
		Assert.False(rows[1].Queue.activeSelf);
		Assert.StartsWith("1分2", T(rows[1], "NowTraining/Time/TimeCount"));

		// 並んでいた行も、次の確認の前に終わっていれば完了になる
		rows = Queue2();
		UserData.saveTrainingTime(1, 1, DateTime.Now.AddSeconds(-1).ToString(F));
		UserData.saveTrainingTime(1, 2, DateTime.Now.AddSeconds(-1).ToString(F));
		Driver.Run(1.1f);
		// When both entries have expired by the same tick, both complete and the queue empties.
		Assert.Equal(TrainingButton.Status.Complite, rows[1].status);
		Assert.True(rows[1].Complite.activeSelf);
		Assert.Equal("", UserData.loadTrainingQueue(1));
	}

	[Fact]
	public void CollectingAFinishedTrainingLevelsUp()
	{
		TrainingButton[] rows = Queue2();
		UserData.saveTrainingTime(1, 1, DateTime.Now.AddSeconds(-1).ToString(F));
		Driver.Run(1.1f);
		rows[0].Click();
		Assert.Equal("levelup", Play.SEs().Last());
		Assert.Equal(2, UserData.loadTrainingLv(1, 1));
		Assert.Equal("0", UserData.loadTrainingTime(1, 1));
		Assert.True(rows[0].Nomal.activeSelf);
		Assert.False(rows[0].Complite.activeSelf);
		Assert.Equal("Lv.2", T(rows[0], "Lv"));
		Assert.Equal("200", T(rows[0], "Nomal/Coin/CoinCount"));
		// At level 2 the menu costs 200 and its time grows from 60 to 480. The sum of the six
		// menus becomes 2 + 5 × 1 = 7.
		Assert.Equal(480, rows[0].needTime);
		Assert.Equal(7, UserData.loadTraingLvSum(1));
		Assert.Equal(1, UserData.mailNo);

		// Each level-up increases mailNo by one, so 4 becomes 5.
		UserData.mailNo = 4;
		UserData.saveTrainingTime(1, 2, DateTime.Now.AddSeconds(-1).ToString(F));
		Driver.Run(1.1f);
		rows[1].Click();
		Assert.Equal(5, UserData.mailNo);

		UserData.saveTrainingLv(1, 3, 20);
		rows[2].dispSetting();
		int n = Play.SEs().Count;
		// A maxed row ignores the click, so it plays no sound and its level stays at 20.
		rows[2].Click();
		Assert.Equal(n, Play.SEs().Count);
		Assert.Equal(20, UserData.loadTrainingLv(1, 3));
	}

	[Fact]
	public void TitleBadgeCountsFinishedAndMarksTheRunningOne()
	{
		Select();
		DispTraining d = GameObject.Find("UI_Title").transform.Find("Training").gameObject.AddComponent<DispTraining>();
		// Each public GameObject field is wired to the child object of the same name.
		foreach (var f in typeof(DispTraining).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			f.SetValue(d, d.transform.Find(f.Name).gameObject);
		GameObject[] ids = { d.id1, d.id2, d.id3, d.id4, d.id5, d.id6 };
		Driver.Run(1.1f);
		Assert.False(d.batch.activeSelf);
		Assert.Equal("空き", Play.Text(d.gameObject, "TrainingTimeLabel"));
		Assert.DoesNotContain(ids, g => g.activeSelf);

		// Menu 1 is finished and uncollected, so it counts 1 on the badge. Menu 2 is at the queue
		// head with about 90 s left, so the label shows 1分2x and only its marker is lit.
		UserData.saveTrainingTime(1, 1, "-1");
		UserData.addTrainingQueue(1, 2);
		UserData.saveTrainingTime(1, 2, DateTime.Now.AddSeconds(90).ToString(F));
		Driver.Run(1.1f);
		Assert.True(d.batch.activeSelf);
		Assert.Equal("1", Play.Text(d.batch, "BatchCount"));
		Assert.StartsWith("1分2", Play.Text(d.gameObject, "TrainingTimeLabel"));
		Assert.Equal(new[] { d.id2 }, ids.Where(g => g.activeSelf));
	}

	[Fact]
	public void ClosingRefreshesStatusAndBadges()
	{
		Open(out GameObject popup);
		UserData.saveTrainingLv(1, 1, 3);
		UserData.gachaTicket = 2;
		MailBatchi gacha = Play.TitleBadges();
		TrainingCloseButton close = popup.AddComponent<TrainingCloseButton>();
		close.closeObject = popup;
		close.OnClick();
		Assert.Equal("close", Play.SEs().Last());
		// Closing reloads the character's status from the saved levels and refreshes the gacha
		// badge to the ticket count.
		Assert.Equal(13, Manager.Instance.nowSelectCharacterData.strangs);
		Assert.Equal("2", gacha.batchCountText.text);
		Assert.True(popup != null);
		// Destroying the popup takes effect only after the frame ends.
		Driver.Step();
		Assert.True(popup == null);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void LeavingTheAppSchedulesTheFinishNotification()
	{
		Select();
		var n = SA_Singleton<AndroidNotificationManager>.instance.Scheduled;
		GameObject m = Manager.Instance.gameObject;
		m.SendMessage("OnApplicationPause", true);
		// Pausing with nothing queued, or with the queue head already past its end time, schedules
		// nothing.
		Assert.Empty(n);

		UserData.addTrainingQueue(1, 1);
		UserData.addTrainingQueue(1, 2);
		UserData.saveTrainingTime(1, 2, DateTime.Now.AddSeconds(-1).ToString(F));
		m.SendMessage("OnApplicationPause", true);
		Assert.Empty(n);

		// A future end time schedules one notification for the remaining 89 to 90 s, and resuming
		// clears it.
		UserData.saveTrainingTime(1, 2, DateTime.Now.AddSeconds(90).ToString(F));
		m.SendMessage("OnApplicationPause", true);
		var s = Assert.Single(n);
		Assert.Equal("トレーニングが終わったよ", s.Title);
		Assert.Equal("さっきよりも飛べるらしい", s.Message);
		Assert.InRange(s.Seconds, 89, 90);
		m.SendMessage("OnApplicationPause", false);
		Assert.Empty(n);
	}
}
