// Stand-in for the device side of PopularNotify.NativeNotifications (the native notification plugin), reached by
// method name as native code is: "scheduleNotification" (title, message, delay, intent, style, background) keeps
// the notification and prints "notification: <title> in <n> s"; "getAllSavedNotificationsString" lists the saved
// ones one a line.
using System.Collections.Generic;
using UnityEngine;

namespace Notifications
{
	public static class NotificationDevice
	{
		static readonly List<string> saved = new List<string>();

		static NotificationDevice() { Host.OnReset += saved.Clear; }

		public static object Call(string method, params object[] args)
		{
			if (method == "getAllSavedNotificationsString") return string.Join("\n", saved);
			saved.Add(args[0] + ": " + args[1] + " (in " + args[2] + " s, opens " + args[3] + ")");
			Host.Print("notification: " + args[0] + " in " + args[2] + " s");
			return null;
		}
	}
}
