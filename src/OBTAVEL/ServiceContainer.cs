/*
 * One kept GameObject ("ServiceContainer", not destroyed by scene loads) that holds the framework's
 * service components; made again when it was destroyed.
 */
using UnityEngine;

namespace OBTAVEL {
	public static class ServiceContainer {
		static GameObject container;

		static GameObject Container {
			get {
				if (container == null) {
					container = new GameObject("ServiceContainer");
					Object.DontDestroyOnLoad(container);
				}
				return container;
			}
		}

		public static T AddComponent<T>() where T : Component {
			return Container.AddComponent<T>();
		}

		///<summary>The container's component of type T, added on first use</summary>
		public static T Get<T>() where T : Component {
			T component = Container.GetComponent<T>();
			return component != null ? component : AddComponent<T>();
		}
	}
}
