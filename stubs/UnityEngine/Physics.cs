// Stand-in for the Unity engine: colliders and raycasts. A ray hits the enabled colliders of active objects whose
// x,y bounds hold the point; the top-most wins (highest sortingOrder, then nearest z for 3D, then last in the hierarchy).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal static Vector3 SpriteSize(GameObject g, out Vector3 center)
        {
            var s = g.GetComponent<SpriteRenderer>()?.sprite;
            center = s != null ? s.bounds.center : Vector3.zero;
            return s != null ? s.bounds.size : Vector3.one;
        }
        internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
        {
            var s = t.lossyScale;
            return new Bounds(t.position + Vector3.Scale(center, s), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override void OnAdded() { size = SpriteSize(gameObject, out center); size.z = 0.2f; }
        public override Bounds bounds => Box(transform, center, size);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override void OnAdded() { size = Collider.SpriteSize(gameObject, out var c); offset = c; }
        public override Bounds bounds => Collider.Box(transform, offset, size);
    }

    public struct RaycastHit
    {
        public Collider collider;
    }
    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The ray's direction and maxDistance are ignored here, whereas Unity casts along the ray
        /// and stops at maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            var p = ray.origin;
            var c = Engine.Objects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(x => x.enabled && x.bounds.Contains(p))
                .Select((x, i) => (x, i)).OrderByDescending(t => Physics2D.Order(t.x.gameObject)).ThenBy(t => t.x.transform.position.z).ThenByDescending(t => t.i)
                .Select(t => t.x).FirstOrDefault();
            hit = new RaycastHit { collider = c };
            return c != null;
        }
    }

    public static class Physics2D
    {
        internal static int Order(GameObject g) => g.GetComponent<Renderer>()?.sortingOrder ?? 0;
        /// <summary>
        /// The direction is ignored: only colliders that hold the origin count. Unity returns the
        /// first collider along the direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var c = Engine.Objects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(x => x.enabled && x.bounds.Contains(origin))
                .Select((x, i) => (x, i)).OrderByDescending(t => Order(t.x.gameObject)).ThenByDescending(t => t.i)
                .Select(t => t.x).FirstOrDefault();
            return new RaycastHit2D { collider = c };
        }
    }
}
