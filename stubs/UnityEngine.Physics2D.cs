// Stand-in for Unity's 2D physics: bodies under gravity and forces that rest, with friction, on the
// solid colliders under them, circle and box colliders, layer masks, overlap queries and trigger messages. No other
// collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
        internal Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
        internal float Bottom { get { return Center.y - HalfSize.y; } }
        internal float Top { get { return Center.y + HalfSize.y; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
        }
        internal override Vector2 HalfSize { get { return new Vector2(WorldRadius, WorldRadius); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y)) / 2; }
        }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>Built-in layers keep Unity's numbers; each new name gets the next free layer from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            // A name that is not a layer yet gets a new layer here, whereas Unity's NameToLayer
            // returns -1 for it.
            names.Add(layerName);
            return names.Count - 1;
        }
        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public static float friction = 0.4f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            return Engine.Live().Where(g => g.activeInHierarchy && !g.pendingDestroy).SelectMany(g => g.components)
                .OfType<Collider2D>().Where(c => c.enabled && !c.destroyed).ToList();
        }

        /// <summary>
        /// The default mask of -1 takes every layer, Ignore Raycast included, whereas Unity's
        /// default mask leaves that layer out.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            return Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Overlap(c, point, radius)).ToArray();
        }

        static bool Overlap(Collider2D c, Vector2 point, float radius)
        {
            if (c is CircleCollider2D circle) return Vector2.Distance(c.Center, point) <= circle.WorldRadius + radius;
            // Boxes are tested as axis-aligned, so the transform's rotation is ignored, whereas
            // Unity tests the rotated box.
            Vector2 half = c.HalfSize, center = c.Center;
            Vector2 nearest = new Vector2(Mathf.Clamp(point.x, center.x - half.x, center.x + half.x), Mathf.Clamp(point.y, center.y - half.y, center.y + half.y));
            return Vector2.Distance(nearest, point) <= radius;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca) return Overlap(b, ca.Center, ca.WorldRadius);
            if (b is CircleCollider2D cb) return Overlap(a, cb.Center, cb.WorldRadius);
            Vector2 d = a.Center - b.Center, h = a.HalfSize + b.HalfSize;
            return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y;
        }

        /// <summary>Moves the bodies by dt, rests them on solid ground under them, then sends trigger messages.</summary>
        internal static void Simulate(float dt)
        {
            List<Collider2D> colliders = Colliders();
            List<Collider2D> ground = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
            // Kinematic bodies are skipped, so their velocity never moves them, whereas Unity
            // moves a kinematic body by its velocity.
            foreach (Rigidbody2D body in Engine.Live().Where(g => g.activeInHierarchy && !g.pendingDestroy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null && !b.isKinematic).ToList())
            {
                body.velocity += (gravity * body.gravityScale + body.force / body.mass) * dt;
                body.force = Vector2.zero;
                List<Collider2D> solid = body.GetComponentsInChildren<Collider2D>().Where(c => c.enabled && !c.isTrigger && c.attachedRigidbody == body).ToList();
                Dictionary<Collider2D, float> before = solid.ToDictionary(c => c, c => c.Bottom);
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (Collider2D c in solid)
                {
                    foreach (Collider2D g in ground)
                    {
                        bool under = Mathf.Abs(c.Center.x - g.Center.x) < c.HalfSize.x + g.HalfSize.x;
                        if (under && body.velocity.y <= 0 && c.Bottom < g.Top && before[c] >= g.Top - 0.05f)
                        {
                            // Resting on ground: friction slows the body by friction × gravity.
                            float slowed = Mathf.Max(0, Mathf.Abs(body.velocity.x) - friction * Mathf.Abs(gravity.y * body.gravityScale) * dt);
                            body.transform.position += new Vector3(0, g.Top - c.Bottom, 0);
                            body.velocity = new Vector2(body.velocity.x < 0 ? -slowed : slowed, 0);
                        }
                    }
                }
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<Rigidbody2D> bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && Overlap(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                if (!a.destroyed && !b.destroyed) Engine.SendToObject(a.gameObject, message, b);
                if (!a.destroyed && !b.destroyed) Engine.SendToObject(b.gameObject, message, a);
            }
            // Pairs that stop overlapping are just dropped: OnTriggerExit2D is never sent here,
            // whereas Unity sends it.
            touching = now;
        }
    }
}
