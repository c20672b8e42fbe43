/*
 * [AwakeStatic] marks a static method that sets its type up when the game starts. The game's start
 * (RuntimeInitializeOnLoadMethod) runs each such method in this assembly once per type: a type is
 * done when its method calls Done (AwakeStatic(false)) or, for AwakeStatic(true), after the start ran
 * it; then it initialises ads for a children's game.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace OBTAVEL {
	[AttributeUsage(AttributeTargets.Method)]
	public class AwakeStatic : Attribute {
		static readonly HashSet<Type> done = new HashSet<Type>();
		readonly bool done_after_call;

		public AwakeStatic(bool done_after_call) {
			this.done_after_call = done_after_call;
		}

		public static void Done(Type type) {
			done.Add(type);
		}

		[RuntimeInitializeOnLoadMethod]
		public static void StartGame() {
			done.Clear();
			foreach (Type type in typeof(AwakeStatic).Assembly.GetTypes()) {
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					AwakeStatic awake = method.GetCustomAttribute<AwakeStatic>();
					if (awake == null || done.Contains(type)) { continue; }
					method.Invoke(null, null);
					if (awake.done_after_call) { Done(type); }
				}
			}
			ADS.AdsInterop.manager.InitAds(true, true, true, true);
		}
	}
}
