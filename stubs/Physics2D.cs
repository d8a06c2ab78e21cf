// Stand-in for Unity's 2D physics (UnityEngine.Rigidbody2D, Collider2D, BoxCollider2D,
// CapsuleCollider2D, Collision2D, Physics2D, LayerMask), plain: colliders are axis-aligned boxes scaled
// by their object; each fixed step integrates gravity and velocity, pushes dynamic bodies out of solid
// colliders that have no body, and sends the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>With a mass of 1, a force acts for one fixed step and an impulse changes the velocity at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * (mode == ForceMode2D.Force ? Engine.FixedStep : 1);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;

        /// <summary>The body on this object or the nearest parent.</summary>
        internal Rigidbody2D body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        internal Vector2 center => transform.position + Vector3.Scale(offset, transform.lossyScale);

        internal Vector2 extents => new Vector2(Mathf.Abs(size.x * transform.lossyScale.x), Mathf.Abs(size.y * transform.lossyScale.y)) / 2;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        readonly Collider2D other;

        internal Collision2D(Collider2D other) { this.other = other; }

        public GameObject gameObject => other.gameObject;
        public Transform transform => other.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        /// <summary>Touching closer than this counts as contact, so a body resting on ground stays in touch.</summary>
        const float Skin = 0.01f;

        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Hits the enabled colliders on the mask's layers that the line from start to end crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) =>
            new RaycastHit2D { collider = Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Crosses(c, start, end)) };

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            var bodies = colliders.ToDictionary(c => c, c => c.body);
            var walls = colliders.Where(c => !c.isTrigger && bodies[c] == null).ToList();
            foreach (var body in Engine.Active().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            foreach (var col in colliders.Where(c => !c.isTrigger && bodies[c] != null))
            {
                foreach (var wall in walls)
                {
                    PushOut(col, wall);
                }
            }
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D a = bodies[colliders[i]], b = bodies[colliders[j]];
                    if ((a != null || b != null) && a != b && Depth(colliders[i], colliders[j]) is var d && d.x > -Skin && d.y > -Skin)
                    {
                        touching.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var pair in touching)
            {
                Tell(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            }
            foreach (var pair in contacts.Where(p => !touching.Contains(p)))
            {
                Tell(pair, "Exit");
            }
            contacts = touching;
        }

        static List<Collider2D> Colliders() =>
            Engine.Active().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>How far the two boxes overlap on each axis; negative is a gap.</summary>
        static Vector2 Depth(Collider2D a, Collider2D b)
        {
            var gap = a.center - b.center;
            var reach = a.extents + b.extents;
            return new Vector2(reach.x - Mathf.Abs(gap.x), reach.y - Mathf.Abs(gap.y));
        }

        /// <summary>Moves the body out along the shallower axis and stops its motion into the wall.</summary>
        static void PushOut(Collider2D col, Collider2D wall)
        {
            var depth = Depth(col, wall);
            if (depth.x <= 0 || depth.y <= 0)
            {
                return;
            }
            var body = col.body;
            var gap = col.center - wall.center;
            if (depth.x < depth.y)
            {
                body.transform.position += new Vector3(gap.x < 0 ? -depth.x : depth.x, 0);
                body.velocity.x = body.velocity.x * gap.x < 0 ? 0 : body.velocity.x;
            }
            else
            {
                body.transform.position += new Vector3(0, gap.y < 0 ? -depth.y : depth.y);
                body.velocity.y = body.velocity.y * gap.y < 0 ? 0 : body.velocity.y;
            }
        }

        /// <summary>Sends the Enter, Stay or Exit message to both sides: a trigger message if either is a trigger.</summary>
        static void Tell((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            var message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Engine.Send(pair.a.gameObject, message, trigger ? pair.b : new Collision2D(pair.b));
            Engine.Send(pair.b.gameObject, message, trigger ? pair.a : new Collision2D(pair.a));
        }

        /// <summary>Whether the segment crosses the box (the slab test).</summary>
        static bool Crosses(Collider2D col, Vector2 start, Vector2 end)
        {
            Vector2 min = col.center - col.extents, max = col.center + col.extents;
            float enter = 0, exit = 1;
            foreach (var (from, delta, lo, hi) in new[] { (start.x, end.x - start.x, min.x, max.x), (start.y, end.y - start.y, min.y, max.y) })
            {
                if (Mathf.Abs(delta) < 1e-6f)
                {
                    if (from < lo || from > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - from) / delta, t2 = (hi - from) / delta;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit;
        }
    }
}
