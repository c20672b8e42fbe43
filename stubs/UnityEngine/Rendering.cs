// Stand-in for the Unity engine: renderers, sprites, textures, TextMesh, Animator, Camera (screen == world) and Canvas.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material, sharedMaterial;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                var s = transform.lossyScale; var abs = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                return new Bounds(transform.position + Vector3.Scale(sprite.bounds.center, s), Vector3.Scale(sprite.bounds.size, abs));
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class Material : Object { public Color color = Color.white; }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public static Texture2D whiteTexture => new Texture2D(4, 4) { name = "white" };
        public void SetPixel(int x, int y, Color c) { }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
            => new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture?.name };
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public class Font : Object { public Font() { } public Font(string name) { this.name = name; } }

    public class TextMesh : Component
    {
        string _text = "";
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public Font font;
        public string text { get => _text; set { if (value != _text && !Engine.building && !gameObject.isAsset) Host.Print("text: " + name + ": " + value); _text = value; } }
    }

    // Keeps its parameters and the last state played.
    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, object> p = new Dictionary<string, object>();
        Dictionary<string, object> P => p ??= new Dictionary<string, object>();
        public float speed = 1;
        public string State { get; private set; }
        public IReadOnlyDictionary<string, object> Parameters => P;
        void Set(string n, object v) => P[n] = v;
        public void SetBool(string n, bool v) => Set(n, v);
        public void SetInteger(string n, int v) => Set(n, v);
        public void SetFloat(string n, float v) => Set(n, v);
        public void SetTrigger(string n) => Set(n, true);
        public void ResetTrigger(string n) => Set(n, false);
        public bool GetBool(string n) => P.TryGetValue(n, out var v) && v is bool b && b;
        public int GetInteger(string n) => P.TryGetValue(n, out var v) && v is int i ? i : 0;
        public float GetFloat(string n) => P.TryGetValue(n, out var v) && v is float f ? f : 0;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => State = stateName;
        public void Rebind() => P.Clear();
    }

    public class Camera : Behaviour
    {
        internal static Camera fallback;
        public float orthographicSize = 5;
        public bool orthographic = true;
        public Color backgroundColor = Color.black;
        // The first active camera tagged MainCamera, else an unattached one; screen and world coordinates are the same.
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")) ?? (fallback ??= new Camera());
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, gameObject != null ? transform.position.z : -10), Vector3.forward);
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool overrideSorting, pixelPerfect;
        public float scaleFactor = 1, planeDistance = 100;
        public Camera worldCamera;
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
        internal override void OnAdded() { if (transform is not RectTransform) gameObject.AddComponent<RectTransform>(); }
    }
    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }
}
