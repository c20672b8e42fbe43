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
    public class UnityEvent
    {
        protected List<Delegate> calls = new List<Delegate>();
        public void AddListener(UnityAction a) => calls.Add(a);
        public void Invoke() => Fire();
        protected void Fire(params object[] args) { foreach (var d in calls.ToList()) Engine.Safe(() => d.DynamicInvoke(args)); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEvent
    {
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void Invoke(T0 arg0) => Fire(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public class PointerEventData { public PointerEventData(EventSystem eventSystem) { } }

    public class EventSystem : MonoBehaviour
    {
        internal static EventSystem fallback;
        internal static GameObject selected;
        // The scene's enabled EventSystem, else an unattached one, so that scripts can always ask it.
        public static EventSystem current => FindObjectsOfType<EventSystem>().FirstOrDefault(e => e.enabled) ?? (fallback ??= new EventSystem());
        public GameObject currentSelectedGameObject => selected;
        // True when the mouse is over a UI element that takes clicks: an enabled Graphic under an enabled Canvas.
        public bool IsPointerOverGameObject() => UiHit(Input.mousePosition) != null;

        // Top-most UI element under the point: highest Canvas sortingOrder, then last in the hierarchy (drawn last).
        internal static GameObject UiHit(Vector3 p)
            => Engine.Objects().Select((g, i) => (g, i))
                .Where(t => t.g.activeInHierarchy && t.g.transform is RectTransform rt && rt.WorldRect().Contains(p)
                    && t.g.GetComponents<UI.Graphic>().Any(x => x.enabled))
                .Select(t => (t.g, t.i, c: t.g.GetComponentInParent<Canvas>()))
                .Where(t => t.c != null && t.c.enabled)
                .OrderByDescending(t => t.c.sortingOrder).ThenByDescending(t => t.i).Select(t => t.g).FirstOrDefault();
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float _fill = 1;
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        string _text = "";
        public int resizeTextMaxSize = 40;
        public TextAnchor alignment;
        public bool resizeTextForBestFit;
        public string text { get => _text; set { value ??= ""; if (value != _text && !Engine.building && !destroyed) Host.Print("text: " + name + ": " + value); _text = value; } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public void Select() => EventSystem.selected = gameObject;
        protected bool Usable => isActiveAndEnabled && interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        public void OnPointerClick(PointerEventData eventData) { if (Usable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool _on = true;
        public bool isOn { get => _on; set { if (_on == value) return; _on = value; onValueChanged.Invoke(value); } }
        public void OnPointerClick(PointerEventData eventData) { if (Usable) isOn = !isOn; }
    }

    // A click focuses it (EventSystem's selected object); Host.Type types into it.
    public class InputField : Selectable, IPointerClickHandler
    {
        public enum ContentType { Standard, Pin }
        public enum CharacterValidation { None, Integer }
        public enum LineType { SingleLine, MultiLineNewline }
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public ContentType contentType;
        public CharacterValidation characterValidation;
        public LineType lineType;
        public bool readOnly;
        public Text textComponent;
        string _text = "";
        // Integer validation (or a Pin field) keeps digits only.
        public string text
        {
            get => _text;
            set
            {
                value ??= "";
                // A minus sign is dropped as well, whereas Unity's integer validation keeps one at
                // the start.
                if (characterValidation == CharacterValidation.Integer || contentType == ContentType.Pin) value = new string(value.Where(char.IsDigit).ToArray());
                _text = value;
                if (textComponent != null) textComponent.text = value;
            }
        }
        public void OnPointerClick(PointerEventData eventData) { if (Usable) Select(); }
    }

    public class HorizontalOrVerticalLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset(0, 0, 0, 0);
        public float spacing;
    }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content, viewport;
        public bool horizontal = true;
    }
}
