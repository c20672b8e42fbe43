/*
 * The game's position in the store's popularity rating, as the last popularity notification saved it
 * (PlayerPrefs "LastRatingPosition"; 0 while none was shown). Read once when built; disposing frees nothing.
 */
using System;
using UnityEngine;

namespace OBTAVEL.PopularNotify {
	public class PopularityRating : IDisposable {
		int position;

		public static PopularityRating Builder() {
			return new PopularityRating { position = PlayerPrefs.GetInt("LastRatingPosition", 0) };
		}

		public int GetLastRatingPosition() {
			return position;
		}

		public void Dispose() {
		}
	}
}
