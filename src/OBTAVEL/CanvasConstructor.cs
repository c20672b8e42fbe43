/*
 * Builds a UI window from code: a canvas, the window's own object on it (baseObject / baseTran,
 * stretched over its parent) and the elements added to it. Buttons and toggles carry a child Text
 * with their label; an element's object is named by its label.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace OBTAVEL {
	public class CanvasConstructor {
		protected readonly GameObject baseObject;
		protected readonly RectTransform baseTran;

		protected CanvasConstructor (string name, RectTransform parent) {
			baseObject = AddObject (name, parent, out baseTran, new Vector4 (0, 0, 1, 1), new Rect ());
		}

		protected static Canvas CreateCanvas (string name, RenderMode mode, out RectTransform canvasTran) {
			Canvas canvas = new GameObject (name, typeof (RectTransform)).AddComponent<Canvas> ();
			canvas.renderMode = mode;
			canvasTran = canvas.GetComponent<RectTransform> ();
			return canvas;
		}

		///<summary>anchors: min x, min y, max x, max y; position: anchored x, y and size delta</summary>
		protected static GameObject AddObject (string name, RectTransform parent, out RectTransform rect, Vector4 anchors, Rect position) {
			GameObject obj = new GameObject (name, typeof (RectTransform));
			rect = obj.GetComponent<RectTransform> ();
			rect.SetParent (parent, false);
			rect.anchorMin = new Vector2 (anchors.x, anchors.y);
			rect.anchorMax = new Vector2 (anchors.z, anchors.w);
			rect.anchoredPosition = position.position;
			rect.sizeDelta = position.size;
			return obj;
		}

		///<summary>A scroll view over parent; returns its content, height tall, hanging from the top</summary>
		protected static RectTransform AddRectView (RectTransform parent, float height, out RectTransform view) {
			ScrollRect scroll = AddObject ("RectView", parent, out view, new Vector4 (0, 0, 1, 1), new Rect ()).AddComponent<ScrollRect> ();
			scroll.horizontal = false;
			scroll.viewport = view;
			AddObject ("Content", view, out scroll.content, new Vector4 (0, 1, 1, 1), new Rect (0, 0, 0, height));
			scroll.content.pivot = new Vector2 (0.5f, 1f);
			return scroll.content;
		}

		protected static RectTransform AddVertical (RectTransform parent) {
			AddObject ("Vertical", parent, out RectTransform rect, new Vector4 (0, 0, 1, 1), new Rect ()).AddComponent<VerticalLayoutGroup> ();
			return rect;
		}

		protected static RectTransform AddHorizontal (RectTransform parent) {
			AddObject ("Horizontal", parent, out RectTransform rect, new Vector4 (0, 0, 1, 1), new Rect ()).AddComponent<HorizontalLayoutGroup> ();
			return rect;
		}

		///<summary>A text between the anchors; height 0 fills them</summary>
		protected static Text AddText (RectTransform parent, Vector2 anchorMin, Vector2 anchorMax, float height = 0) {
			Text text = AddObject ("Text", parent, out _, new Vector4 (anchorMin.x, anchorMin.y, anchorMax.x, anchorMax.y), new Rect (0, 0, 0, height)).AddComponent<Text> ();
			text.resizeTextForBestFit = true;
			return text;
		}

		protected static InputField AddInputField (RectTransform parent) {
			GameObject obj = AddObject ("InputField", parent, out RectTransform rect, new Vector4 (0, 0, 1, 1), new Rect ());
			obj.AddComponent<Image> ();
			InputField input = obj.AddComponent<InputField> ();
			input.textComponent = AddText (rect, Vector2.zero, Vector2.one);
			return input;
		}

		protected static Button AddButton (RectTransform parent, string label, UnityAction onClick) {
			GameObject obj = AddObject (label, parent, out RectTransform rect, new Vector4 (0, 0, 1, 1), new Rect ());
			Button button = obj.AddComponent<Button> ();
			button.targetGraphic = obj.AddComponent<Image> ();
			button.onClick.AddListener (onClick);
			AddText (rect, Vector2.zero, Vector2.one).text = label;
			return button;
		}

		protected static ChangeToggle AddToggle (RectTransform parent, string label, bool isOn) {
			GameObject obj = AddObject (label, parent, out RectTransform rect, new Vector4 (0, 0, 1, 1), new Rect ());
			ChangeToggle toggle = obj.AddComponent<ChangeToggle> ();
			toggle.targetGraphic = obj.AddComponent<Image> ();
			toggle.label = AddText (rect, Vector2.zero, Vector2.one);
			toggle.label.text = label;
			toggle.isOn = isOn;
			return toggle;
		}

		///<summary>onChange gets the toggle and its new value each time it changes</summary>
		protected static ChangeToggle AddToggle (RectTransform parent, string label, bool isOn, Action<ChangeToggle, bool> onChange) {
			ChangeToggle toggle = AddToggle (parent, label, isOn);
			toggle.onValueChanged.AddListener (value => onChange (toggle, value));
			return toggle;
		}
	}
}
