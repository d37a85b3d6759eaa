// A plain stand-in for Unity's 2D physics: colliders as boxes and circles, overlap messages,
// casts and plain moving bodies, written from how this game's scripts call them; not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 Half => new Vector2(0.5f, 0.5f);
        internal virtual bool Round => false;
        /// <summary>
        /// The centre is the object's position, and sizes ignore its rotation and scale, so every
        /// box stays axis-aligned; Unity adds the collider offset and applies the transform.
        /// </summary>
        internal Vector2 Center => transform.position;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.asset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half => size / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Half => new Vector2(radius, radius);
        internal override bool Round => true;
    }

    // Stands as a unit box.
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
    }

    public static class Physics2D
    {
        static Dictionary<long, (Collider2D a, Collider2D b)> contacts = new Dictionary<long, (Collider2D, Collider2D)>();

        static bool Overlap(Vector2 ca, Vector2 ha, bool ra, Vector2 cb, Vector2 hb, bool rb)
        {
            if (ra && rb) return (ca - cb).magnitude < ha.x + hb.x;
            if (ra) return Overlap(cb, hb, rb, ca, ha, ra);
            if (!rb) return Mathf.Abs(ca.x - cb.x) < ha.x + hb.x && Mathf.Abs(ca.y - cb.y) < ha.y + hb.y;
            var p = new Vector2(Mathf.Clamp(cb.x, ca.x - ha.x, ca.x + ha.x), Mathf.Clamp(cb.y, ca.y - ha.y, ca.y + ha.y));
            return (p - cb).magnitude < hb.x;
        }

        static IEnumerable<Collider2D> Colliders(int layerMask) =>
            UnityHost.AllObjects().Where(g => (layerMask >> g.layer & 1) != 0).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Live);

        // Only the overlap test at the origin: the scripts cast with distance 0.
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask) =>
            new RaycastHit2D { collider = Colliders(layerMask).FirstOrDefault(c => Overlap(origin, size / 2, false, c.Center, c.Half, c.Round)) };

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var list = Colliders(layerMask).ToList();
            for (float t = 0; t <= distance; t += 0.05f)
            {
                var p = origin + direction.normalized * t;
                var c = list.FirstOrDefault(k => Overlap(p, Vector2.zero, false, k.Center, k.Half, k.Round));
                // Points are tested every 0.05 units along the ray, so a collider thinner than
                // that can fall between two samples; Unity's ray test is exact.
                if (c) return new RaycastHit2D { collider = c };
            }
            return default;
        }

        static bool Related(Transform a, Transform b)
        {
            for (var t = a; t != null; t = t.parent) if (t == b) return true;
            for (var t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        // One physics step: bodies move, then pairs that start, keep or stop overlapping are told.
        internal static void Simulate(float dt)
        {
            // Bodies move by velocity alone, with no gravity, drag or push-apart, so solid
            // colliders can pass into each other; Unity resolves such contacts.
            foreach (var body in UnityHost.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                body.transform.position += (Vector3)(body.velocity * dt);
            var all = Colliders(-1).ToList();
            var now = new Dictionary<long, (Collider2D a, Collider2D b)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!Overlap(a.Center, a.Half, a.Round, b.Center, b.Half, b.Round) || Related(a.transform, b.transform)) continue;
                    long key = a.id < b.id ? (long)a.id << 32 | (uint)b.id : (long)b.id << 32 | (uint)a.id;
                    now[key] = (a, b);
                }
            foreach (var (key, (a, b)) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!contacts.ContainsKey(key))
                {
                    if (trigger) Tell(a, b, "OnTriggerEnter2D");
                    else
                    {
                        // Solid pairs get only this message; Unity also sends OnCollisionStay2D
                        // and OnCollisionExit2D.
                        a.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                        b.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
                else if (trigger) Tell(a, b, "OnTriggerStay2D");
            }
            foreach (var (key, (a, b)) in contacts)
                if (!now.ContainsKey(key) && a.Live && b.Live && (a.isTrigger || b.isTrigger)) Tell(a, b, "OnTriggerExit2D");
            contacts = now;
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            a.SendMessage(message, b);
            b.SendMessage(message, a);
        }

        internal static void Reset() => contacts.Clear();
    }
}
