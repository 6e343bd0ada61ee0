// Stand-in of the iOS native plug-in (IOSSocialManager, ISN_Result, IOSNativePopUpManager,
// GameCenterManager, IOSNotificationController) as the game's scripts call it. Written from those callers.
// A Facebook post is reported as sent, Game Center sign-in succeeds, message popups and permission
// requests are logged and kept. Handlers and state live on the singletons, so they go with the engine's reset.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ISN_Result
{
	public bool IsSucceeded { get; private set; }

	public ISN_Result(bool succeeded)
	{
		IsSucceeded = succeeded;
	}
}

public class IOSSocialManager : ISN_Singleton<IOSSocialManager>
{
	Action<ISN_Result> facebookPostResult;

	// What tests read: the texts posted.
	public List<string> FacebookPosts { get; private set; } = new List<string>();

	public static event Action<ISN_Result> OnFacebookPostResult
	{
		add { Instance.facebookPostResult += value; }
		remove { if (Live != null) Live.facebookPostResult -= value; }
	}

	public void FacebookPost(string text, string url, Texture2D image)
	{
		FacebookPosts.Add(text);
		Debug.Log("IOSSocialManager: Facebook post sent: " + text);
		if (facebookPostResult != null)
		{
			facebookPostResult(new ISN_Result(true));
		}
	}
}

public class IOSNativePopUpManager : ISN_Singleton<IOSNativePopUpManager>
{
	public class Message
	{
		public string Title;
		public string Text;
	}

	// What tests read: the message popups shown.
	public List<Message> Shown { get; private set; } = new List<Message>();

	public static void showMessage(string title, string message)
	{
		Instance.Shown.Add(new Message { Title = title, Text = message });
		Debug.Log("IOSNativePopUpManager: message \"" + title + "\": " + message);
	}
}

public class GameCenterManager : ISN_Singleton<GameCenterManager>
{
	Action<ISN_Result> authFinished;

	public static event Action<ISN_Result> OnAuthFinished
	{
		add { Instance.authFinished += value; }
		remove { if (Live != null) Live.authFinished -= value; }
	}

	public static void init()
	{
		Debug.Log("GameCenterManager: player authenticated");
		if (Instance.authFinished != null)
		{
			Instance.authFinished(new ISN_Result(true));
		}
	}
}

public class IOSNotificationController : ISN_Singleton<IOSNotificationController>
{
	// What tests read.
	public int PermissionRequestCount { get; private set; }

	public void RequestNotificationPermissions()
	{
		PermissionRequestCount++;
		Debug.Log("IOSNotificationController: notification permissions requested");
	}
}
