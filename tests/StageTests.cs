/*
 * Checks stage switching, popups, banner toggling and small UI helpers. Each test boots the game,
 * acts through a button component or the StageManager, then inspects the children of the manager's
 * stage and UI containers. It also checks the sound effects and music reported by Play and the
 * AdMob lines in Driver.Log. Stage and Ui are shortcuts to those two containers, Add makes a bare
 * GameObject holding one component, and LastBanner returns the newest banner log line.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
	static Transform Stage { get { return Manager.Instance.StageContainer.transform; } }
	static Transform Ui { get { return Manager.Instance.UiContainer.transform; } }

	static T Add<T>(Transform parent = null) where T : Component
	{
		GameObject go = new GameObject("t");
		// With worldPositionStays false the new object keeps its local values under the parent; a
		// null parent leaves it at the scene root.
		go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	static string LastBanner()
	{
		// Banner lines end in shown or hidden; the result is null when no banner line has been
		// logged.
		return Driver.Log.LastOrDefault(l => l.StartsWith("AdMob: banner"));
	}

	[Fact]
	public void StageChangeBuildsTheRowAndTogglesTheBanner()
	{
		Play.Boot();
		// Time is stopped first so the test can see the stage change restore a time scale of 1.
		Time.timeScale = 0;
		// A non-zero offset on the prefab checks that the spawned UI copy is stretched back to
		// zero offsets.
		Play.Prefab("UI_Gacha").GetComponent<RectTransform>().offsetMin = Vector2.one;
		StageChangeButton button = Add<StageChangeButton>();
		button.stageName = "gacha";
		button.OnClick();
		Driver.Step();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("click", Play.SEs().Last());
		Assert.Equal("Stage_Gacha", Stage.Cast<Transform>().Single().name);
		RectTransform ui = (RectTransform)Ui.Cast<Transform>().Single();
		Assert.Equal("UI_Gacha", ui.name);
		Assert.Equal(Vector2.zero, ui.offsetMin);
		Assert.Equal("gacha", Play.Bgm().clip.name);
		// The gacha stage hides the banner, and switching to title shows it again.
		Assert.EndsWith("hidden", LastBanner());

		button.stageName = "title";
		button.OnClick();
		Assert.EndsWith("shown", LastBanner());

		// An unknown stage name clears both containers and builds nothing.
		button.stageName = "nowhere";
		button.OnClick();
		Driver.Step();
		Assert.Equal(0, Stage.childCount + Ui.childCount);

		// Building the flying area registers its FlyingAreaSetting with the manager.
		Manager.Instance.stageManager().changeStage("flyingarea");
		Assert.Same(Stage.GetChild(0).GetComponent<FlyingAreaSetting>(), Manager.Instance.flyingAreaSetting());
	}

	[Fact]
	public void RedirectChangesStageAfterItsTime()
	{
		Play.Boot();
		// A redirect to an unknown stage clears both containers within eight frames.
		Add<Redirect>(Stage).redirectTarget = "nowhere";
		Driver.Step(8);
		Assert.Equal(0, Stage.childCount + Ui.childCount);

		// With its default target, the redirect has not fired after five frames, leaving only its
		// own object, and three frames later the title stage and UI are built.
		Add<Redirect>(Stage);
		Driver.Step(5);
		Assert.Equal(1, Stage.childCount + Ui.childCount);
		Driver.Step(3);
		Assert.Equal("Stage_Title", Stage.GetChild(0).name);
		Assert.Equal("UI_Title", Ui.GetChild(0).name);
	}

	[Fact]
	public void InterstitialShowsEveryFifthAdStageAtMostEveryTwoMinutes()
	{
		Play.Boot();
		StageManager stages = Manager.Instance.stageManager();
		// The counter at 4 rises to 5 on the next ad stage without an ad; the following change
		// shows one and resets the counter to 0.
		UserData.interFrequencyCount = 4;
		stages.changeStage("gacha");
		Assert.Equal(5, UserData.interFrequencyCount);
		Assert.Equal(0, InterstitialAd.ShownCount);

		stages.changeStage("gacha");
		Assert.Equal(0, UserData.interFrequencyCount);
		Assert.Equal(1, InterstitialAd.ShownCount);
		Assert.InRange(DateTime.Now - Tools.Instance.createDateTimeFormat(UserData.loadInterTime()), TimeSpan.Zero, TimeSpan.FromSeconds(5));
		// The shown interstitial also pays a coin popup worth 10..29.
		Assert.InRange(Play.Ui("Popup_InterGetCoin/InterGetCoinController").GetComponent<InterGetCoinController>().coin, 10, 29);
		Assert.True(InterstitialAd.Created.Last().IsLoaded());

		// The counter is due, but the last show was only 60 seconds ago, so the counter still
		// resets to 0 while the 120-second wait blocks the ad.
		UserData.interFrequencyCount = 5;
		UserData.saveInterTime(DateTime.Now.AddSeconds(-60).ToString("yyyyMMddHHmmss"));
		stages.changeStage("gacha");
		Assert.Equal(0, UserData.interFrequencyCount);
		Assert.Equal(1, InterstitialAd.ShownCount);

		// With ads bought off, stage changes neither count toward an interstitial nor log any
		// AdMob line, the title's banner included.
		UserData.IAP_AdOff = true;
		int logs = Driver.Log.Count(l => l.StartsWith("AdMob"));
		stages.changeStage("gacha");
		stages.changeStage("title");
		Assert.Equal(0, UserData.interFrequencyCount);
		Assert.Equal(logs, Driver.Log.Count(l => l.StartsWith("AdMob")));
	}

	[Fact]
	public void PopupButtonOpensAndCloseButtonCloses()
	{
		Play.Boot();
		PopupButton button = Add<PopupButton>();
		foreach (var (name, popup) in new[] { ("option", "Popup_Option"), ("addCoin", "Popup_AddCoin") })
		{
			button.popupName = name;
			button.OnClick();
			Assert.Equal("click", Play.SEs().Last());
			CloseButton close = Add<CloseButton>();
			close.closeObject = Play.Ui(popup);
			close.OnClick();
			Driver.Step();
			Assert.Equal("close", Play.SEs().Last());
			// Closing leaves the UI container with one child, as it was before the popup opened.
			Assert.Equal(1, Ui.childCount);
		}
		// An unknown popup name adds nothing.
		button.popupName = "nowhere";
		button.OnClick();
		Assert.Equal(1, Ui.childCount);
	}

	[Fact]
	public void MessageAndQuestionPopups()
	{
		Play.Boot();
		HelpMessageCreate help = Add<HelpMessageCreate>();
		help.title = "t";
		help.massage = "m";
		help.OnClick();
		GameObject message = Play.Ui("Popup_Message");
		Assert.Equal("t", Play.Text(message, "bg/title/Text"));
		Assert.Equal("m", Play.Text(message, "bg/Text"));
		Assert.Equal("分かった!!", Play.Text(message, "bg/UnlockButton/Text"));
		UnityEngine.Object.Destroy(message);

		GameObject question = Play.Prefab("Popup_Question");
		// Unity remaps references inside a prefab when instantiating, so the spawned cancel button
		// closes its own popup copy.
		question.transform.Find("bg/cancel_button").gameObject.AddComponent<CloseButton>().closeObject = question;
		QuesTest ques = Add<QuesTest>();
		ques.OnClick();
		question = Play.Ui("Popup_Question");
		Assert.Equal("test", Play.Text(question, "bg/title/Text"));
		Assert.Equal("どうかな", Play.Text(question, "bg/Text"));
		Assert.Equal("okよ", Play.Text(question, "bg/ok_button/Text"));
		Assert.Equal("noだ", Play.Text(question, "bg/cancel_button/Text"));
		QuestionOkButton ok = question.transform.Find("bg/ok_button").GetComponent<QuestionOkButton>();
		// The OK button keeps the opener as its callback target, which answers with the ok message
		// popup.
		Assert.Same(ques.gameObject, ok.callBackObj);
		ok.OnClick();
		Driver.Step();
		Assert.Equal("click", Play.SEs().Last());
		message = Ui.Cast<Transform>().Last().gameObject;
		Assert.Equal("Popup_Message", message.name);
		Assert.Equal(new[] { "ok", "ダイジョブ", "ok" }, new[] { "bg/title/Text", "bg/Text", "bg/UnlockButton/Text" }.Select(p => Play.Text(message, p)));

		// Cancelling removes the question, leaving only the title UI and the earlier message.
		ques.OnClick();
		Play.Ui("Popup_Question/bg/cancel_button").GetComponent<CloseButton>().OnClick();
		Driver.Step();
		Assert.Equal(new[] { "UI_Title", "Popup_Message" }, Ui.Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void CreditsHideTheBannerWhileOpen()
	{
		Play.Boot();
		Add<CreditOpen>().OnClick();
		Assert.EndsWith("hidden", LastBanner());
		Assert.Equal("click", Play.SEs().Last());
		CreditClose close = Add<CreditClose>();
		close.closeObj = Play.Ui("Popup_Credit");
		close.OnClick();
		Driver.Step();
		Assert.EndsWith("shown", LastBanner());
		Assert.Equal("close", Play.SEs().Last());
		Assert.Null(Ui.Find("Popup_Credit"));

		// With ads bought off, opening and closing credits must log no AdMob lines.
		UserData.IAP_AdOff = true;
		int logs = Driver.Log.Count;
		Add<CreditOpen>().OnClick();
		close.OnClick();
		Assert.DoesNotContain(Driver.Log.Skip(logs), l => l.StartsWith("AdMob"));
	}

	[Fact]
	public void PauseStopsTimeUntilClosed()
	{
		Play.Boot();
		GameObject option = Play.Prefab("Popup_Option");
		GameObject closeButton = option.transform.Find("Button").gameObject;
		// The close button starts inactive, so the test can check that opening the pause popup
		// activates it.
		closeButton.SetActive(false);
		closeButton.AddComponent<PauseCloseButton>().destroyObj = option;
		Add<PauseButton>().OnClick();
		GameObject popup = Play.Ui("Popup_Option");
		Assert.True(popup.transform.Find("Button").gameObject.activeSelf);
		Assert.Equal("Pause", Play.Text(popup, "title/Text"));
		Assert.Equal(0, Time.timeScale);
		popup.transform.Find("Button").GetComponent<PauseCloseButton>().OnClick();
		Driver.Step();
		Assert.Equal("close", Play.SEs().Last());
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Ui.Find("Popup_Option"));
	}

	[Fact]
	public void CounterResetAndProcessingDots()
	{
		Play.Boot();
		UserData.interFrequencyCount = 3;
		Add<InterstitialCounterReset>();
		NowProcessing processing = Add<NowProcessing>();
		processing.text = processing.gameObject.AddComponent<Text>();
		Driver.Step();
		Assert.Equal(0, UserData.interFrequencyCount);
		for (int i = 1; i <= 4; i++)
		{
			Driver.Step(16);
			// The dots advance one per 16 frames; i % 4 wraps from three dots back to none when i
			// reaches 4.
			Assert.Equal("処理中です" + new string('.', i % 4), processing.text.text);
		}
	}

	[Fact]
	public void ShareIncentivePopsUpThenWaitsForItsTime()
	{
		Play.Boot();
		UserData.setShareIncentiveSetting();
		Driver.Run(1.1f);
		// After 1.1 seconds the incentive popup appears with a payout of 100..299 and the status
		// turns NotReady.
		Assert.InRange(Play.Ui("Popup_IncentiveTriger").GetComponent<IncentiveTrigerButton>().coin, 100, 299);
		Assert.Equal(Consts.ShareIncentiveStatus.NotReady, UserData.shareIncentive);
		Driver.Run(1.1f);
		Assert.Equal(Consts.ShareIncentiveStatus.NotReady, UserData.shareIncentive);
		// A share time one second in the past lets the next check flip the status to Ready.
		CacheDataStorage.Instance.setData("ShareTime", DateTime.Now.AddSeconds(-1).ToString("yyyyMMddHHmmss"));
		Driver.Run(1.1f);
		Assert.Equal(Consts.ShareIncentiveStatus.Ready, UserData.shareIncentive);
	}

	[Fact]
	public void AchievementUnlockPopupClearsTheAchievement()
	{
		Play.Boot();
		// Row index 1 is the second achievement in the table.
		AchievementTable.Row row = CSVManager.Instance.achievement.GetRowList()[1];
		Manager.Instance.stageManager().createAchievementUnlockPopup(row.achievement_code);
		Assert.Equal("achievement_unlock", Play.SEs().Last());
		Assert.Equal(row.title, Play.Text(Play.Ui("Popup_AchievementUnlock"), "BackgroundImage/AchievementTitle"));
		Assert.Equal(Consts.AchievmentStatusType.Clear, UserData.loadAchivementStatus(row.achievement_code));
	}

	[Fact]
	public void ToolsFormats()
	{
		Play.Boot();
		Tools tools = Tools.Instance;
		// One day and two hours print as 26 hours, since hours are not split into days.
		Assert.Equal("26時間0分5秒", tools.createTimeFormat(new TimeSpan(1, 2, 0, 5)));
		Assert.Equal(new DateTime(2015, 7, 1, 16, 6, 15), tools.createDateTimeFormat("20150701160615"));
		// Input that is not a full timestamp, such as "-1" or empty, maps to DateTime.MinValue.
		Assert.Equal(DateTime.MinValue, tools.createDateTimeFormat("-1"));
		Assert.Equal(DateTime.MinValue, tools.createDateTimeFormat(""));
		Color c = tools.getColor(128, 0, 255);
		// 128 / 255 is about 0.502, while 0 and 255 give exactly 0 and 1 and alpha stays 1.
		Assert.Equal(0.502f, c.r, 3);
		Assert.Equal(new[] { 0f, 1f, 1f }, new[] { c.g, c.b, c.a });
		// The marker @br becomes a newline.
		Assert.Equal("a\nb", tools.brReplese("a@brb"));
	}
}
