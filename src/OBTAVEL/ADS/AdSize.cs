/*
 * A banner's size in dp; the smart banner takes the screen's width (-1) and its own height (-2).
 */
namespace OBTAVEL.ADS {
	public struct AdSize {
		public int w;
		public int h;

		public static readonly AdSize Standard_banner_320x50		= new AdSize(320, 50);
		public static readonly AdSize Native_banner_minimal_320x80	= new AdSize(320, 80);
		public static readonly AdSize IAB_fullsize_banner_468x60	= new AdSize(468, 60);
		public static readonly AdSize IAB_leaderboard_728x90		= new AdSize(728, 90);
		public static readonly AdSize IAB_medium_rectangle_300x250	= new AdSize(300, 250);
		public static readonly AdSize IAB_SkyScraper_160x600		= new AdSize(160, 600);
		public static readonly AdSize Smart_banner					= new AdSize(-1, -2);

		public AdSize(int w, int h) {
			this.w = w;
			this.h = h;
		}

		/// <summary>
		/// Two sizes are equal when both width and height match, and both Equals and != go through
		/// this operator.
		/// </summary>
		public static bool operator ==(AdSize a, AdSize b) {
			return a.w == b.w && a.h == b.h;
		}

		public static bool operator !=(AdSize a, AdSize b) {
			return !(a == b);
		}

		public override bool Equals(object obj) {
			return obj is AdSize size && this == size;
		}

		public override int GetHashCode() {
			// The hash combines both sides, so 320×50 hashes to 320·10007 + 50 = 3202290. Equal
			// sizes always hash alike, which keeps the hash consistent with ==.
			return w * 10007 + h;
		}
	}
}
