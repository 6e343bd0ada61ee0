/*
 * xUnit tests of the achievement list and rewards, service unlocks, mail lists and rewards and the
 * mission guide. Each test calls Play.Boot, sets saved state through UserData, builds screens from
 * prefabs readied by Fill and Spawn under Manager.Instance.UiContainer, steps frames with Driver
 * and checks text, sprites, currencies, PlayerPrefs values and the names in Play.SEs.
 */
using System;
using System.Linq;
using Casual.GameCenter;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = Consts.AchievmentStatusType;

public class AchievementMailTests
{
	/// <summary>
	/// Prefix of each achievement code; rows add short codes such as fly01.
	/// </summary>
	const string A = "moc.brideto.achiv.";

	// プレハブの参照を埋める: Sprite は同名のスプライト、GameObject/コンポーネントは同名の子
	static T Fill<T>(GameObject o) where T : Component
	{
		T c = o.GetComponent<T>();
		// Only public fields are visited and set fields are kept; a GameObject or component field
		// needs a child named like the field, as the Find result is used directly.
		foreach (var f in typeof(T).GetFields())
		{
			Transform t = o.transform.Find(f.Name);
			object v = f.FieldType == typeof(Sprite) ? Resources.Load<Sprite>(f.Name) : f.FieldType == typeof(GameObject) ? t.gameObject
				: typeof(Component).IsAssignableFrom(f.FieldType) ? t.GetComponent(f.FieldType) : null;
			if (v != null && f.GetValue(c) == null) f.SetValue(c, v);
		}
		return c;
	}

	static T Spawn<T>(string name, Action<T> set = null) where T : Component
	{
		T p = Fill<T>(Play.Prefab(name));
		// set edits the prefab before createObject is called, and the component returned is the
		// copy's under UiContainer.
		set?.Invoke(p);
		return Tools.Instance.createObject(p.gameObject, Manager.Instance.UiContainer.transform).GetComponent<T>();
	}

	static AchivementButton Row(string code)
	{
		AchivementButton b = Spawn<AchivementButton>("AchievementButton");
		b.achivementCode = A + code;
		return b;
	}

	static GameObject MailRow()
	{
		return Fill<MailButton>(Play.Prefab("MailButton")).gameObject;
	}

	static MailValue Open(MailButton b)
	{
		b.OnClick();
		Transform ui = Manager.Instance.UiContainer.transform;
		// The popup from OnClick is taken as UiContainer's last child.
		return ui.GetChild(ui.childCount - 1).GetComponent<MailValue>();
	}

	[Fact]
	public void AchievementListPutsClearedFirstAndCollectedLast()
	{
		Play.Boot();
		// fly01 is Clear and fly03 Unlock: the 36 rows must show fly01 first with the glow and
		// reward 100, fly02 second, and fly03 last with the unlock sprite and clear text.
		UserData.saveAchivementStatus(A + "fly01", S.Clear);
		UserData.saveAchivementStatus(A + "fly03", S.Unlock);
		var m = new GameObject("list").AddComponent<AchievementMenuCreate>();
		m.menuObj = Fill<AchivementButton>(Play.Prefab("AchievementButton")).gameObject;
		Driver.Step();
		var rows = m.GetComponentsInChildren<AchivementButton>();
		Assert.Equal(new[] { "fly01", "fly02", "fly03" }, new[] { rows[0], rows[1], rows[35] }.Select(r => r.achivementCode.Substring(A.Length)));
		Assert.True(rows[0].hikari.activeSelf);
		Assert.Equal("lockSprite", rows[0].medalImage.sprite.name);
		Assert.Equal("100", rows[0].reward.text);
		Assert.False(rows[1].hikari.activeSelf);
		Assert.Equal("lockSprite", rows[1].medalImage.sprite.name);
		Assert.Equal("unlockSprite", rows[35].medalImage.sprite.name);
		Assert.Equal("クリアー", rows[35].reward.text);
	}

	[Fact]
	public void CollectingPaysOnceRecountsTheBadgeAndShowsTheRoomObject()
	{
		Play.Boot();
		UserData.saveAchivementStatus(A + "fly01", S.Clear);
		UserData.saveAchivementStatus(A + "fly05", S.Clear);
		UserData.saveAchivementStatus(A + "fly03", S.Unlock);
		var home = Spawn<AchievementRoomObj>("HomeObject", r => r.objList = Enumerable.Range(0, 36).Select(i => r.transform.Find("o" + i).gameObject).ToArray());
		Assert.True(home.objList[2].activeSelf);
		Assert.False(home.objList[0].activeSelf);
		var badge = Spawn<AchievementBatch>("AchievementBatch");
		Assert.Equal("2", badge.batchCount.text);
		int coin = UserData.coin, rare = UserData.gachaRareTicket;

		// fly02 is not cleared: its click pays nothing and, as the last assert counts, plays no
		// achievement_click.
		Row("fly02").OnClick();
		Assert.Equal(coin, UserData.coin);
		var a = Row("fly01");
		a.OnClick();
		Assert.Equal(coin + 100, UserData.coin);
		// Collecting stores 2 under achievementId_ plus the code, lowers the badge from 2 to 1 and
		// shows o0.
		Assert.Equal("2", PlayerPrefs.GetString("achievementId_" + A + "fly01"));
		Assert.Equal("クリアー", a.reward.text);
		Assert.Equal("unlockSprite", a.medalImage.sprite.name);
		Assert.Equal("1", badge.batchCount.text);
		Assert.True(home.objList[0].activeSelf);
		Row("fly05").OnClick();
		// fly05 pays a rare ticket; with no Clear left the badge object hides.
		Assert.Equal(rare + 1, UserData.gachaRareTicket);
		Assert.False(badge.batchObj.activeSelf);
		Assert.Equal(2, Play.SEs().Count(s => s == "achievement_click"));
	}

	[Fact]
	public void ServiceUnlocksAreSentOnceSignedInSyncedAfterRestartAndReleasedAgainAfterReset()
	{
		Func<System.Collections.Generic.List<string>> sent = () => SA_Singleton<GooglePlayManager>.instance.UnlockedAchievementIds;
		string[] codes = { A + "fly02", A + "fly03", A + "fly04" };
		Play.Boot();
		// First boot: the release stores 1,2,3 in achieve_data but sends no id yet.
		new GameObject().AddComponent<Sample>().OnAchieveReleaseToGameCenter();
		Assert.Equal("1,2,3", PlayerPrefs.GetString("achieve_data"));
		Assert.Empty(sent());

		// Clearing the static list and Boot(false) stand for a restart; after four frames the
		// three codes are sent.
		AbstractAchievementManager.releaseAchievementList.Clear(); // 再起動
		Play.Boot(false);
		Driver.Run(4);
		Assert.Equal(codes, sent());
		var s = new GameObject().AddComponent<Sample>();
		s.OnAchieveReleaseToGameCenter();
		// With every id sent, a second release logs nothing starting with AchieveRelease.
		Assert.DoesNotContain(Driver.Log, l => l.StartsWith("AchieveRelease"));

		// Reset empties achieve_data and the sent list, so the next release sends all three again.
		s.OnAchieveReset();
		Assert.Equal("", PlayerPrefs.GetString("achieve_data"));
		Assert.Empty(sent());
		s.OnAchieveReleaseToGameCenter();
		Assert.Equal(codes, sent());
		Assert.Equal("1,2,3", PlayerPrefs.GetString("achieve_data"));
	}

	[Fact]
	public void MailListAndCloseAdvanceTheMission()
	{
		Play.Boot();
		UserData.mailNo = 3;
		UserData.flightCount = 5;
		UserData.saveMailStatus("1", Consts.MailStatus.Readed);
		// With mailNo 3 and mail 1 read, three mails list newest first; unread ones get a prefix
		// and the read one stays white.
		var m = Spawn<MailMenuCreate>("mailButton", c => c.menuObj = MailRow());
		Driver.Step();
		var rows = m.content.GetComponentsInChildren<MailButton>();
		Assert.Equal(new[] { "【未読】トレーニングのお知らせ", "【未読】はじめてのフライト", "ようこそ!!" }, rows.Select(r => r.title.text));
		Assert.Equal(Tools.Instance.getColor(246, 255, 0), rows[1].title.color);
		Assert.Equal(Color.white, rows[2].title.color);
		Assert.Equal("mainImage", rows[0].mailType.sprite.name);
		// isMail false turns the menu to the information list, filled on OnClick.
		var info = Spawn<MailMenuCreate>("informaionButton", c => { c.menuObj = MailRow(); c.isMail = false; });
		info.OnClick();
		rows = info.content.GetComponentsInChildren<MailButton>();
		Assert.Equal(new[] { "【未読】5回飛んだあなたへ", "【未読】公式サイトのお知らせ", "【未読】ダウンロードありがとう!!" }, rows.Select(r => r.title.text));
		Assert.Equal("subImage", rows[0].mailType.sprite.name);

		Func<MailClose> close = () =>
		{
			var c = new GameObject("Popup_Mail").AddComponent<MailClose>();
			c.obj = c.gameObject;
			c.isMail = true;
			c.OnClick();
			Driver.Step();
			return c;
		};
		AdMobManager.Instance.hideBunner();
		// Closing destroys the popup, so it equals null, raises mailNo 3 to 4 with a fourth row,
		// shows the banner hidden above and plays close.
		Assert.True(close() == null);
		Assert.Equal(4, UserData.mailNo);
		Assert.Equal(4, m.content.childCount);
		Assert.True(BannerView.Created.Last().IsShown);
		Assert.Equal("close", Play.SEs().Last());
		UserData.mailNo = 3;
		// With training level 2,2 saved, closing at 3 jumps to 5; at 2 it stays.
		UserData.saveTrainingLv(Manager.Instance.nowSelectCharacterData.id, 2, 2);
		close();
		Assert.Equal(5, UserData.mailNo);
		UserData.mailNo = 2;
		close();
		Assert.Equal(2, UserData.mailNo);
	}

	[Fact]
	public void OpeningMailPaysUnreadOnceAndRecountsTheBadges()
	{
		Play.Boot();
		UserData.mailNo = 5;
		UserData.flightCount = 5;
		UserData.saveMailStatus("1", Consts.MailStatus.Readed);
		var v = Fill<MailValue>((GameObject)Resources.Load("Stage/Popup_Mail"));
		v.mailClose.obj = v.gameObject;
		v.buttonObj.transform.Find("Text");
		var badges = new[] { "TotalBachi", "MissionBachi", "InformationBachi", "GachaBachi" }.Select((n, i) => Spawn<MailBatchi>(n, b => b.type = (MailBatchi.Type)i)).ToArray();
		Func<string> counts = () => string.Join(",", badges.Select(b => b.batchObj.activeSelf ? b.batchCountText.text : "-"));
		// Order total, mission, information, gacha; 7 is 4 unread mails plus 3 information
		// entries, and - marks a hidden badge.
		Assert.Equal("7,4,3,-", counts());
		var mails = CSVManager.Instance.maildata.GetRowList();
		var row = Spawn<MailButton>("MailButton");
		int coin = UserData.coin;

		// mails[1] pays 500 coins, stores 1 under mailStatus_2 and lowers total and mission by
		// one.
		row.dispSetting(mails[1]);
		var p = Open(row);
		Assert.Equal(coin + 500, UserData.coin);
		Assert.Equal("1", PlayerPrefs.GetString("mailStatus_2"));
		Assert.Equal("coin_get", Play.SEs().Last());
		Assert.True(p.rewardObj.activeSelf);
		Assert.False(p.buttonObj.activeSelf);
		Assert.Equal("スタートを押して空を飛んでみよう!!\n着陸するとミッションクリア", p.value.text);
		Assert.False(BannerView.Created.Last().IsShown);
		Assert.Equal("6,3,3,-", counts());

		row.dispSetting(mails[12]);
		p = Open(row);
		Assert.True(p.buttonObj.activeSelf);
		Assert.Equal(Manager.Instance.storeUrlAndroid, p.buttonObj.GetComponent<OpenURL>().url);
		Assert.Equal("レビューしに行く!!", p.buttonObj.transform.GetChild(0).GetComponent<Text>().text);

		// The information row pays an S-rare ticket; the gacha badge then shows 1.
		row.dispSetting(CSVManager.Instance.information.GetRowList()[1]);
		p = Open(row);
		Assert.Equal(1, UserData.gachaSRareTicket);
		Assert.Equal("1", PlayerPrefs.GetString("infoStatus_2"));
		Assert.Equal("https://example.com/", p.buttonObj.GetComponent<OpenURL>().url);
		Assert.Equal("公式サイトへ", p.buttonObj.transform.GetChild(0).GetComponent<Text>().text);
		Assert.Equal("4,2,2,1", counts());

		coin = UserData.coin;
		// A read mail opens without reward or coins.
		row.dispSetting(mails[1]);
		Assert.False(Open(row).rewardObj.activeSelf);
		Assert.Equal(coin, UserData.coin);
	}

	[Fact]
	public void MissionGuideFollowsTheMailNumber()
	{
		Play.Boot();
		var n = new GameObject("navi").AddComponent<MissionNaviBox>();
		// Box for mail 3: hidden at UserData.mailNo 2, shown at 3, destroyed at 4, each after one
		// Step.
		n.mailNo = 3;
		n.obj = new GameObject("box");
		UserData.mailNo = 2;
		Driver.Step();
		Assert.False(n.obj.activeSelf);
		UserData.mailNo = 3;
		Driver.Step();
		Assert.True(n.obj.activeSelf);
		UserData.mailNo = 4;
		Driver.Step();
		Assert.True(n.obj == null);
	}
}
