// Stand-in for the Unity engine: UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events. No layout math:
// layout components only keep their fields. A UI Text prints "text: <name>: <value>" when its text changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    [Serializable]
    public abstract class UnityEventBase
    {
        protected List<Delegate> calls = new List<Delegate>();
        public void RemoveAllListeners() => calls.Clear();
        public int GetListenerCount() => calls.Count;
        protected void Fire(params object[] args) { foreach (var d in calls.ToList()) Engine.Safe(() => d.DynamicInvoke(args)); }
    }
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction a) => calls.Add(a);
        public void RemoveListener(UnityAction a) => calls.Remove(a);
        public void Invoke() => Fire();
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void RemoveListener(UnityAction<T0> a) => calls.Remove(a);
        public void Invoke(T0 arg0) => Fire(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
        public InputButton button;
        public GameObject pointerPress;
        public int clickCount = 1;
    }
    public class UIBehaviour : MonoBehaviour { public bool IsActive() => isActiveAndEnabled; }

    public class EventSystem : UIBehaviour
    {
        internal static EventSystem fallback;
        // The scene's enabled EventSystem, else an unattached one, so that scripts can always ask it.
        public static EventSystem current => FindObjectsOfType<EventSystem>().FirstOrDefault(e => e.enabled) ?? (fallback ??= new EventSystem());
        internal static GameObject selected;
        public GameObject currentSelectedGameObject => selected;
        public void SetSelectedGameObject(GameObject go) => selected = go;
        // True when the mouse is over a UI element that takes clicks: an enabled Graphic with raycastTarget under an enabled Canvas.
        public bool IsPointerOverGameObject() => UiHit(Input.mousePosition) != null;
        public bool IsPointerOverGameObject(int pointerId) => IsPointerOverGameObject();

        // Top-most UI element under the point: highest Canvas sortingOrder, then last in the hierarchy (drawn last).
        internal static GameObject UiHit(Vector3 p)
            => Engine.Objects().Select((g, i) => (g, i))
                .Where(t => t.g.activeInHierarchy && t.g.transform is RectTransform rt && rt.WorldRect().Contains(p)
                    && t.g.GetComponents<UI.Graphic>().Any(x => x.enabled && x.raycastTarget))
                .Select(t => (t.g, t.i, c: t.g.GetComponentInParent<Canvas>()))
                .Where(t => t.c != null && t.c.enabled)
                .OrderByDescending(t => t.c.sortingOrder).ThenByDescending(t => t.i).Select(t => t.g).FirstOrDefault();
    }
    public class StandaloneInputModule : UIBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        internal override void OnAdded() { if (transform is not RectTransform) gameObject.AddComponent<RectTransform>(); }
    }
    public class MaskableGraphic : Graphic { public bool maskable = true; }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite;
        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public bool preserveAspect, fillClockwise = true;
        float _fill = 1;
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
    }
    public class RawImage : MaskableGraphic { public Texture texture; }

    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public class Text : MaskableGraphic
    {
        string _text = "";
        public Font font;
        public int fontSize = 14, resizeTextMinSize = 10, resizeTextMaxSize = 40;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool resizeTextForBestFit, supportRichText = true;
        public float lineSpacing = 1;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public string text { get => _text; set { value ??= ""; if (value != _text && !Engine.building && !gameObject.isAsset) Host.Print("text: " + name + ": " + value); _text = value; } }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public bool interactable = true;
        public Graphic targetGraphic;
        public Transition transition = Transition.ColorTint;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public void Select() => EventSystem.current.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData) { if (IsActive() && interactable) onClick.Invoke(); }
    }

    public class ToggleGroup : UIBehaviour { public bool allowSwitchOff; }
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        public ToggleGroup group;
        bool _on = true;
        public bool isOn
        {
            get => _on;
            set { if (_on == value) return; _on = value; if (graphic != null) graphic.enabled = value; onValueChanged.Invoke(value); }
        }
        public void SetIsOnWithoutNotify(bool value) { _on = value; if (graphic != null) graphic.enabled = value; }
        public void OnPointerClick(PointerEventData eventData) { if (IsActive() && interactable) isOn = !isOn; }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public ContentType contentType;
        public CharacterValidation characterValidation;
        public LineType lineType;
        public int characterLimit;
        public Text textComponent;
        public Graphic placeholder;
        string _text = "";
        // Integer validation (or a Pin / IntegerNumber field) keeps digits and a leading minus only.
        public string text
        {
            get => _text;
            set
            {
                value ??= "";
                if (characterValidation == CharacterValidation.Integer || contentType == ContentType.Pin || contentType == ContentType.IntegerNumber)
                    value = new string(value.Where((ch, i) => char.IsDigit(ch) || (ch == '-' && i == 0 && contentType != ContentType.Pin)).ToArray());
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
                if (value == _text) return;
                _text = value;
                if (textComponent != null) textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
        public bool isFocused => EventSystem.current.currentSelectedGameObject == gameObject;
        public void ActivateInputField() => Select();
        public void OnPointerClick(PointerEventData eventData) { if (IsActive() && interactable) Select(); }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight, scaleFactor = 1;
    }
    public class GraphicRaycaster : UIBehaviour { }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childForceExpandWidth = true, childForceExpandHeight = true, childControlWidth, childControlHeight;
    }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup { public Vector2 cellSize = new Vector2(100, 100), spacing; }
    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout;
        public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
    }
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit, verticalFit;
    }
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public float scrollSensitivity = 1, verticalNormalizedPosition, horizontalNormalizedPosition;
    }
    public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
}
