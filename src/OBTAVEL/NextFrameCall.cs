/*
 * Runs actions on the next frame, from a coroutine on the service container.
 */
using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL {
	public class NextFrameCall : MonoBehaviour {
		public static void Add(Action action) {
			NextFrameCall caller = ServiceContainer.Get<NextFrameCall>();
			caller.StartCoroutine(caller.Call(action));
		}

		///<summary>Writes PlayerPrefs to disk on the next frame</summary>
		public static void SavePrefs() {
			Add(PlayerPrefs.Save);
		}

		IEnumerator Call(Action action) {
			yield return null;
			action();
		}
	}
}
