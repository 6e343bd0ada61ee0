// Test helpers: boot the game as the host does, step frames, find what the game built.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Static helpers shared by the test classes; most of them read through Manager.Instance, so call
/// Boot first.
/// </summary>
public static class Play
{
	// エンジンを消して、保存を消して(fresh)、起動して最初のフレームを回す
	public static void Boot(bool fresh = true)
	{
		Driver.Reset();
		// Passing fresh = false keeps PlayerPrefs, so a test can restart over earlier saves.
		if (fresh) PlayerPrefs.DeleteAll();
		Driver.Boot(typeof(Manager).Assembly);
		Driver.Step();
	}

	public static GameObject Ui(string path)
	{
		// Paths are relative to the UI container, for example "UI_Title/ItemBox1".
		return Manager.Instance.UiContainer.transform.Find(path).gameObject;
	}

	public static string Text(GameObject root, string path)
	{
		return root.transform.Find(path).GetComponent<Text>().text;
	}

	public static AudioSource Bgm()
	{
		// The looping AudioSource on Manager is the music. SEs reads the first non-looping one, so
		// .Last() is the newest effect.
		return Manager.Instance.GetComponents<AudioSource>().First(a => a.loop);
	}

	// 起動から鳴った SE の名前(古い順)
	public static List<string> SEs()
	{
		return Manager.Instance.GetComponents<AudioSource>().First(a => !a.loop).oneShots.Select(c => c.name).ToList();
	}

	// Resources/Stage/<name> のプレースホルダーのプレハブ: テストはここに本物のプレハブが持つものを足す
	public static GameObject Prefab(string name)
	{
		return Resources.Load<GameObject>("Stage/" + name);
	}

	public static bool On(GameObject root, string path)
	{
		return root.transform.Find(path).gameObject.activeSelf;
	}

	// アイテムを持たせる(slot 0 は装備なし)
	public static void Own(int id, int lv, int slot)
	{
		// Saving an id again replaces its level and slot; tests rely on this when they own an item
		// a second time.
		UserData.saveUserItemData(new UserItemData { item_id = id, level = lv, equipmentNo = slot });
	}

	// タイトルの Total と Gacha のバッジ: Gacha のものを返す
	public static MailBatchi TitleBadges()
	{
		MailBatchi gacha = null;
		foreach (string name in new[] { "TotalBachi", "GachaBachi" })
		{
			GameObject g = Ui("UI_Title/" + name);
			// Each badge is inactive while its type and links are set and is enabled afterwards,
			// so OnEnable sees them. The last pass is GachaBachi, which is what gacha holds on
			// return.
			g.SetActive(false);
			gacha = g.GetComponent<MailBatchi>();
			gacha.type = name == "GachaBachi" ? MailBatchi.Type.Gacha : MailBatchi.Type.Total;
			gacha.batchObj = g.transform.Find("batch").gameObject;
			gacha.batchCountText = g.transform.Find("batch/Text").GetComponent<Text>();
			g.SetActive(true);
		}
		return gacha;
	}

	// デバッグ用の道具は TestMode でだけ残る
	public static void TestMode()
	{
		Manager.Instance.appMode = Manager.Mode.TestMode;
	}
}
