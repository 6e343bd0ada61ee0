// Test helpers: boot the game as the host does, step frames, find what the game built.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// エンジンを消して、保存を消して(fresh)、起動して最初のフレームを回す
	public static void Boot(bool fresh = true)
	{
		Driver.Reset();
		if (fresh) PlayerPrefs.DeleteAll();
		Driver.Boot(typeof(Manager).Assembly);
		Driver.Step();
	}

	public static GameObject Ui(string path)
	{
		return Manager.Instance.UiContainer.transform.Find(path).gameObject;
	}

	public static string Text(GameObject root, string path)
	{
		return root.transform.Find(path).GetComponent<Text>().text;
	}

	public static AudioSource Bgm()
	{
		return Manager.Instance.GetComponents<AudioSource>().First(a => a.loop);
	}

	// 最後に鳴った SE の名前
	public static string LastSE()
	{
		AudioClip clip = Manager.Instance.GetComponents<AudioSource>().First(a => !a.loop).lastOneShot;
		return clip == null ? null : clip.name;
	}
}
