/*
 * Calls an action after a delay (once or repeating) from a coroutine on the service container,
 * so the calls go on across scene loads. A call for an owner that is a destroyed engine object is
 * dropped; replace stops the action's call still waiting. realtime waits in unscaled time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL {
	public class DelayedCallHandler : MonoBehaviour {
		readonly Dictionary<Action, Coroutine> waiting = new Dictionary<Action, Coroutine>();

		public static Coroutine DelayedCall(Action action, float time, bool realtime = false) {
			return Run(null, action, time, realtime, false, false);
		}

		public static void StopDelayedCall(Coroutine call) {
			if (call != null) { ServiceContainer.Get<DelayedCallHandler>().StopCoroutine(call); }
		}

		public static Coroutine Invoke(object owner, Action action, float time, bool realtime = false, bool replace = false) {
			return Run(owner, action, time, realtime, replace, false);
		}

		public static Coroutine InvokeRepeating(object owner, Action action, float interval, bool realtime = false, bool replace = false) {
			return Run(owner, action, interval, realtime, replace, true);
		}

		static Coroutine Run(object owner, Action action, float time, bool realtime, bool replace, bool repeat) {
			DelayedCallHandler handler = ServiceContainer.Get<DelayedCallHandler>();
			if (replace && handler.waiting.TryGetValue(action, out Coroutine old)) { handler.StopCoroutine(old); }
			return handler.waiting[action] = handler.StartCoroutine(handler.Call(owner, action, time, realtime, repeat));
		}

		IEnumerator Call(object owner, Action action, float time, bool realtime, bool repeat) {
			do {
				if (realtime) { yield return new WaitForSecondsRealtime(time); } else { yield return new WaitForSeconds(time); }
				if (owner is UnityEngine.Object obj && obj == null) { break; }
				action();
			} while (repeat);
		}
	}
}
