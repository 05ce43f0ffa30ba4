// Stand-in for the Unity engine (not available here): 2D trigger contacts between circle and box colliders, a
// Rigidbody2D's circle pushed out of solid boxes, the overlap query and layers the game's scripts use, and a 3D
// raycast that hits nothing (there are no 3D colliders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// The collider offset and the transform's rotation and scale are ignored, so the shape
        /// sits on the transform's position at its raw size; Unity applies the offset and scales by
        /// the transform.
        /// </summary>
        internal Vector3 center { get { return transform.position; } }
        internal abstract Vector2 halfSize { get; }
        internal bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D a && other is CircleCollider2D b) return Vector3.Distance(center, other.center) < a.radius + b.radius;
            if (this is CircleCollider2D c) return CircleOverlapsBox(center, c.radius, other);
            if (other is CircleCollider2D d) return CircleOverlapsBox(other.center, d.radius, this);
            return Math.Abs(center.x - other.center.x) < halfSize.x + other.halfSize.x && Math.Abs(center.y - other.center.y) < halfSize.y + other.halfSize.y;
        }
        internal static bool CircleOverlapsBox(Vector3 point, float radius, Collider2D box)
        {
            Vector3 c = box.center;
            Vector2 h = box.halfSize;
            float dx = Math.Max(Math.Abs(point.x - c.x) - h.x, 0f), dy = Math.Max(Math.Abs(point.y - c.y) - h.y, 0f);
            return dx * dx + dy * dy < radius * radius;
        }
        internal static bool CircleOverlapsBoxOrCircle(Vector3 point, float radius, Collider2D other)
        {
            return other is CircleCollider2D c ? Vector3.Distance(point, other.center) < radius + c.radius : CircleOverlapsBox(point, radius, other);
        }
        internal bool Live { get { return !destroyed && isActiveAndEnabled; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 halfSize { get { return new Vector2(radius, radius); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 halfSize { get { return size * 0.5f; } }

        /// <summary>How far a circle at point must move to leave this box (zero if it is clear).</summary>
        internal Vector3 PushOut(Vector3 point, float radius)
        {
            Vector3 c = center;
            Vector2 h = halfSize;
            float dx = point.x - c.x, dy = point.y - c.y;
            float ox = dx - Math.Max(-h.x, Math.Min(h.x, dx)), oy = dy - Math.Max(-h.y, Math.Min(h.y, dy));
            float outside = (float)Math.Sqrt(ox * ox + oy * oy);
            if (outside > 0) return outside >= radius ? Vector3.zero : new Vector3(ox, oy, 0) * ((radius - outside) / outside);
            // The centre is inside: out through the nearer side.
            return h.x - Math.Abs(dx) < h.y - Math.Abs(dy)
                ? new Vector3(Math.Sign(dx) * (h.x - Math.Abs(dx) + radius), 0, 0)
                : new Vector3(0, Math.Sign(dy) * (h.y - Math.Abs(dy) + radius), 0);
        }
    }

    public class Rigidbody2D : Component { }
    public class Collision2D { }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "CoinAndSmall", "Power" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) if (NameToLayer(n) >= 0) mask |= 1 << NameToLayer(n);
            return mask;
        }
    }

    /// <summary>
    /// Each frame, a Rigidbody2D's solid (non-trigger) circle is pushed out of the solid boxes it overlaps;
    /// then every pair with a trigger in it that overlaps and did not the frame before gets OnTriggerEnter2D on both.
    /// </summary>
    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject o in Engine.Objects) foreach (Component c in o.components) if (c is Collider2D col && col.Live) list.Add(col);
            return list;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -5)
        {
            return Colliders().Find(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Collider2D.CircleOverlapsBoxOrCircle(point, radius, c));
        }

        internal static void Step()
        {
            List<Collider2D> all = Colliders();
            foreach (Collider2D body in all)
                if (body is CircleCollider2D circle && !body.isTrigger && body.GetComponent<Rigidbody2D>() != null)
                    foreach (Collider2D solid in all)
                        if (solid is BoxCollider2D box && !box.isTrigger && box.gameObject != body.gameObject)
                            body.transform.position += box.PushOut(body.center, circle.radius);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach (var pair in now)
            {
                if (before.Contains(pair)) continue;
                Send(pair.Item1, pair.Item2);
                Send(pair.Item2, pair.Item1);
            }
        }

        static void Send(Collider2D to, Collider2D other)
        {
            if (!to.Live || !other.Live) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour b && b.isActiveAndEnabled) Engine.Call(b, "OnTriggerEnter2D", other);
        }

        internal static void Clear() { touching.Clear(); }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
