// Stand-in of the Android native plug-in's share sheet (AndroidSocialGate.StartShareIntent) as the game's
// scripts call it. Written from those callers. Each share is logged and kept.
using System.Collections.Generic;
using UnityEngine;

public class AndroidSocialGate : SA_Singleton<AndroidSocialGate>
{
	public class Share
	{
		public string Caption;
		public string Message;
		public Texture2D Image;
		public string PackageNamePattern;
	}

	// What tests read: the shares started.
	public List<Share> Shares { get; private set; } = new List<Share>();

	public static void StartShareIntent(string caption, string message, Texture2D image, string packageNamePattern)
	{
		Instance.Shares.Add(new Share { Caption = caption, Message = message, Image = image, PackageNamePattern = packageNamePattern });
		Debug.Log("AndroidSocialGate: share \"" + caption + "\": " + message + (image != null ? " with image " + image.width + "x" + image.height : ""));
	}
}
