/*
 * Where a banner sits on the screen; the joined names are one place. UNDEFINED means "keep the
 * position set before".
 */
namespace OBTAVEL.ADS {
	public enum AdPosition {
		BottomCenter,
		Bottom = BottomCenter,
		BOTTOM_CENTER = BottomCenter,
		BottomLeft,
		BOTTOM_LEFT = BottomLeft,
		BottomRight,
		BOTTOM_RIGHT = BottomRight,
		Top,
		TopLeft,
		TopRight,
		Left,
		Center,
		Right,
		UNDEFINED
	}
}
