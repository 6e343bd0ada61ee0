// Stand-in of the Android native plug-in's local notifications (AndroidNotificationManager) as the game's
// scripts call it. Written from those callers. Scheduled notifications are kept until cancelled.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public class Notification
	{
		public int Id;
		public string Title;
		public string Message;
		public int Seconds;
	}

	int lastId;

	// What tests read: the notifications scheduled and not cancelled.
	public List<Notification> Scheduled { get; private set; } = new List<Notification>();

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		lastId++;
		Scheduled.Add(new Notification { Id = lastId, Title = title, Message = message, Seconds = seconds });
		Debug.Log("AndroidNotificationManager: notification " + lastId + " \"" + title + "\" \"" + message + "\" in " + seconds + " s");
		return lastId;
	}

	public void CancelAllLocalNotifications()
	{
		Debug.Log("AndroidNotificationManager: " + Scheduled.Count + " notification(s) cancelled");
		Scheduled.Clear();
	}
}
