/*
 * Boots a fresh game and checks first-start defaults, the title stage and music, master data,
 * sign-in and banner; a reboot must then apply the saved music volume.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartSetsDefaultsAndBuildsTheTitle()
	{
		Play.Boot();
		Driver.Run(4);
		Assert.Equal(1, UserData.selectCharNo);
		Assert.Equal(1, UserData.mailNo);
		Assert.Equal(0.8f, UserData.SEvolume);
		Assert.Equal(0.8f, UserData.BGMvolume);
		Assert.NotNull(GameObject.Find("UiContainer/UI_Title"));
		Assert.Equal(1, Manager.Instance.StageContainer.transform.childCount);
		Assert.Equal("title", Play.Bgm().clip.name);
		Assert.True(Play.Bgm().isPlaying);
		Assert.True(CSVManager.Instance.information.IsLoaded());
		Assert.Contains("Player Connected", Driver.Log);
		Assert.Contains("AdMob: banner ca-app-pub-3940256099942544/6300978111 shown", Driver.Log);
		Assert.Empty(Driver.Errors);

		// The reboot is expected to keep saved settings and apply them to the playing music.
		UserData.BGMvolume = 0.3f;
		Play.Boot(false);
		Assert.Equal(0.3f, UserData.BGMvolume);
		Assert.Equal(0.3f, Play.Bgm().volume);
	}
}
