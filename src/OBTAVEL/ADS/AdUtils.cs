/*
 * Editor helpers: DrawBannerRectGUI draws a box in place of a banner, at its screen position and
 * size (offset: distance from the screen's edge).
 */
using UnityEngine;

namespace OBTAVEL.ADS {
	public static class AdUtils {
		public static void DrawBannerRectGUI(AdSize size, AdPosition pos, float offset, Color color, string label) {
			float w = size.w > 0 ? size.w : Screen.width;
			float h = size.h > 0 ? size.h : 50f;
			float x = (Screen.width - w) * 0.5f;
			float y = Screen.height - h - offset;
			switch (pos) {
				case AdPosition.BottomLeft: case AdPosition.TopLeft: case AdPosition.Left: x = offset; break;
				case AdPosition.BottomRight: case AdPosition.TopRight: case AdPosition.Right: x = Screen.width - w - offset; break;
			}
			switch (pos) {
				case AdPosition.Top: case AdPosition.TopLeft: case AdPosition.TopRight: y = offset; break;
				case AdPosition.Left: case AdPosition.Center: case AdPosition.Right: y = (Screen.height - h) * 0.5f; break;
			}
			GUI.Box(new Rect(x, y, w, h), label + size.w + "x" + size.h);
		}
	}
}
