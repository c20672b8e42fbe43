/*
 * Widens a UI panel when the canvas is more elongated than a target aspect ratio, adding half the
 * surplus length to sizeDelta; it recalculates on Start, on rect changes and from the context
 * menu.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class RectTransformAligner : MonoBehaviour
{
	RectTransform _rt;
	RectTransform Rt
	{
		get
		{
			if (_rt == null)
				_rt = GetComponent<RectTransform>();
			return _rt;
		}
	}

	Canvas _c;
	Canvas C
	{
		get
		{
			if (_c == null)
				_c = GetComponentInParent<Canvas>();
			return _c;
		}
	}

	[SerializeField, Header("Use expression, eg: 16/9 + enter. Use negative for bottom/left part")]
	float aspect = 16 / 9f; //Вводить просто цифры, например - 1.6 (для экранов больше 1.xx)


	float Screen_height
	{
		get { return C.pixelRect.height; }
	}
	float Screen_width
	{
		get { return C.pixelRect.width; }
	}


	float Current_aspect
	{
		// Works in either orientation and is always at least 1.
		get { return Mathf.Max(Screen_width, Screen_height) / Mathf.Min(Screen_width, Screen_height); }
	}

	void Start()
	{
		UpdatePanel();
	}

	[ContextMenu("UpdatePanel")]
	void UpdatePanel()
	{
		Vector2 offset = Vector2.zero;
		float needed_aspect = Mathf.Abs(aspect);
		// Example: a 2400x1080 canvas gives 2.22; with 16/9 and a rect height of 1080, (2400 -
		// 1920) / 2 gives an offset of (240, 0). Otherwise the offset stays zero, resetting
		// sizeDelta.
		if (Current_aspect > needed_aspect)
		{
			Rect r = Rt.rect;
			if (Screen_width > Screen_height)
			{

				float new_w = r.height * Current_aspect;
				float new_w_needed = r.height * needed_aspect;
				offset = new Vector2((new_w - new_w_needed) / 2, 0);
			}
			else
			{
				float new_h = r.width * Current_aspect;
				float new_h_needed = r.width * needed_aspect;
				offset = new Vector2(0, (new_h - new_h_needed) / 2);
			}
		}
		Rt.sizeDelta = offset;
		// A negative aspect also shifts the panel by -offset/2, e.g. (-120, 0).
		if (aspect < 0)
			Rt.anchoredPosition = offset / -2;
	}

	void OnRectTransformDimensionsChange()
	{
		UpdatePanel();
	}
}
