/*
 * The native notification plugin, reached by method name (the device side is Notifications.NotificationDevice).
 * Builder schedules one notification.
 */
using Notifications;

namespace OBTAVEL.PopularNotify {
	public static class NativeNotifications {
		/// <summary>
		/// Casts whatever the device call returns to T, so a mismatched T throws; Builder passes
		/// object so it can accept any result.
		/// </summary>
		public static T CallNative<T>(string method, params object[] args) {
			return (T)NotificationDevice.Call(method, args);
		}

		public class Builder {
			readonly string title;
			readonly string message;
			int delay;
			string intent;
			int style;
			string background;

			public Builder(string title, string message) {
				this.title = title;
				this.message = message;
			}

			public Builder DelaySeconds(int seconds) { delay = seconds; return this; }
			public Builder OpenIntent(string intent) { this.intent = intent; return this; }
			public Builder StyleType(int style) { this.style = style; return this; }
			public Builder Background(string res) { background = res; return this; }

			public void Build() {
				// The arguments go in this fixed order. Unset fields keep their defaults: delay
				// and style 0, intent and background null. Each Build makes another
				// scheduleNotification call.
				CallNative<object>("scheduleNotification", title, message, delay, intent, style, background);
			}
		}
	}
}
