/*
 * A UI toggle that knows its label (CanvasConstructor.AddToggle passes it to the change handler).
 */
using UnityEngine.UI;

namespace OBTAVEL {
	public class ChangeToggle : Toggle {
		public Text label;
	}
}
