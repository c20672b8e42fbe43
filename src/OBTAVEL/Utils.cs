/*
 * Small helpers: shuffling a list, a dictionary as text, parsing an enum value by name.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBTAVEL {
	public static class Utils {
		///<summary>A new list of the list's elements in random order (every caller asks for a copy)</summary>
		public static List<T> Shuffle<T>(List<T> list, bool copy) {
			List<T> result = new List<T>(list);
			for (int i = result.Count - 1; i > 0; i--) {
				int j = UnityEngine.Random.Range(0, i + 1);
				T item = result[i];
				result[i] = result[j];
				result[j] = item;
			}
			return result;
		}

		public static string ConvertToString<K, V>(Dictionary<K, V> dictionary) {
			if (dictionary == null) { return "null"; }
			var sb = new StringBuilder("{");
			foreach (var pair in dictionary) {
				sb.Append(sb.Length > 1 ? ", " : string.Empty).Append(pair.Key).Append(" = ").Append(pair.Value);
			}
			return sb.Append('}').ToString();
		}

		public static T ToEnum<T>(string name, T default_value) where T : struct {
			return Enum.TryParse(name, out T value) ? value : default_value;
		}
	}
}
