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
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>
        /// Rotation is not applied: the box is the sprite's scaled size placed about the position.
        /// Unity's bounds enclose the rotated sprite.
        /// </summary>
        public override Bounds bounds => sprite == null ? base.bounds : Collider.Box(transform, sprite.bounds.center, sprite.bounds.size);
    }

    /// <summary>
    /// Its bounds are always a zero-size box at the position, whereas Unity computes them from the
    /// mesh.
    /// </summary>
    public class MeshRenderer : Renderer { }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    // Local bounds: the rect's size in units (pixelsPerUnit), centred by the normalised pivot.
    public class Sprite : Object
    {
        Vector2 size, center;
        public Texture2D texture { get; private set; }
        public Bounds bounds => new Bounds(center, size);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            var size = rect.size / pixelsPerUnit;
            return new Sprite { texture = texture, size = size, center = Vector2.Scale(new Vector2(0.5f, 0.5f) - pivot, size) };
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter }

    public class TextMesh : Component
    {
        string _text = "";
        public Color color = Color.white;
        public string text { get => _text; set { if (value != _text && !Engine.building && !destroyed) Host.Print("text: " + name + ": " + value); _text = value; } }
    }

    // Keeps its parameters and the last state played.
    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, object> p = new Dictionary<string, object>();
        Dictionary<string, object> P => p ??= new Dictionary<string, object>();
        public string State { get; private set; }
        public IReadOnlyDictionary<string, object> Parameters => P;
        void Set(string n, object v) => P[n] = v;
        public void SetBool(string n, bool v) => Set(n, v);
        public void SetInteger(string n, int v) => Set(n, v);
        public bool GetBool(string n) => P.TryGetValue(n, out var v) && v is bool b && b;
        public void Play(string stateName) => State = stateName;
    }

    public class Camera : Behaviour
    {
        internal static Camera fallback;
        // The first active camera tagged MainCamera, else an unattached one; screen and world coordinates are the same.
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")) ?? (fallback ??= new Camera());
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, gameObject != null ? transform.position.z : -10), new Vector3(0, 0, 1));
    }

    public enum RenderMode { ScreenSpaceOverlay }
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
    }
}
