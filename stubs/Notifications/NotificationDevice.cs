// Stand-in for the device side of PopularNotify.NativeNotifications (the native notification plugin): it keeps the
// scheduled notifications, prints "notification: <title> in <n> s", and lists the saved ones one a line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Notifications
{
	public static class NotificationDevice
	{
		static readonly List<string> saved = new List<string>();

		static NotificationDevice() { Host.OnReset += saved.Clear; }

		public static void Schedule(string title, string message, int delaySeconds, string intent, int style, string background)
		{
			saved.Add(title + ": " + message + " (in " + delaySeconds + " s, opens " + intent + ")");
			Host.Print("notification: " + title + " in " + delaySeconds + " s");
		}

		public static string GetAllSavedNotificationsString() => string.Join("\n", saved);

		// The plugin reached by method name, as native code is: "scheduleNotification" (Schedule's arguments in order)
		// and "getAllSavedNotificationsString"; it returns null for a void method.
		public static object Call(string method, params object[] args)
		{
			switch (method)
			{
				case "scheduleNotification":
					Schedule((string)args[0], (string)args[1], Convert.ToInt32(args[2]), (string)args[3], Convert.ToInt32(args[4]), (string)args[5]);
					return null;
				case "getAllSavedNotificationsString":
					return GetAllSavedNotificationsString();
				default:
					throw new MissingMethodException("NotificationDevice", method);
			}
		}
	}
}
