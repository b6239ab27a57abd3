// A stand-in for the Unity engine (not Unity's code): bodies, circle colliders and trigger contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float drag;

        public void SetRotation(float angle) { transform.eulerAngles = new Vector3(0, 0, angle); }
    }

    /// <summary>A circle of the given radius around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        public float radius;
        public bool isTrigger;

        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody2D b = t.GetComponent<Rigidbody2D>();
                    if (!(b is null)) return b;
                }
                return null;
            }
        }

        internal bool live => !destroyed && enabled && gameObject.activeInHierarchy;

        internal bool Overlaps(Collider2D other, Vector3 shift)
        {
            Vector3 d = transform.position + shift - other.transform.position;
            return Math.Sqrt(d.x * d.x + d.y * d.y) < radius + other.radius;
        }
    }

    /// <summary>
    /// This is a circle like every collider here; Unity's capsule size and direction have no
    /// counterpart.
    /// </summary>
    public class CapsuleCollider2D : Collider2D { }

    public static class Physics2D
    {
        /// <summary>Unity's default linear sleep tolerance: a slower body comes to rest.</summary>
        const float sleep = 0.01f;
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static HashSet<(Collider2D trigger, Collider2D solid)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Register(Component c)
        {
            if (c is Rigidbody2D b) bodies.Add(b);
            if (c is Collider2D col) colliders.Add(col);
        }

        internal static void Clear()
        {
            bodies.Clear();
            colliders.Clear();
            touching.Clear();
        }

        /// <summary>Moves the bodies, then sends trigger enters and exits.</summary>
        internal static void Step()
        {
            bodies.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            // What a collider belongs to, and whether it is live, does not change within a step.
            List<Collider2D> solids = colliders.FindAll(c => c.live && !c.isTrigger);
            List<Rigidbody2D> owners = solids.ConvertAll(c => c.body);
            foreach (Rigidbody2D b in bodies)
            {
                if (!b.gameObject.activeInHierarchy) continue;
                b.velocity = b.velocity * (1 / (1 + b.drag * Engine.step));
                if (Math.Sqrt(b.velocity.x * b.velocity.x + b.velocity.y * b.velocity.y) < sleep) b.velocity = new Vector3(0, 0, 0);
                Vector3 move = b.velocity * Engine.step;
                // Unlike Unity, which pushes overlapping bodies apart, a blocked step is simply
                // dropped. Bodies never block one another, only solids without a body.
                if (!Blocked(b, move, solids, owners)) b.transform.position = b.transform.position + move;
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D t in colliders)
            {
                if (!t.live || !t.isTrigger) continue;
                Rigidbody2D owner = t.body;
                for (int i = 0; i < solids.Count; i++)
                    if (!ReferenceEquals(owner, owners[i]) && t.Overlaps(solids[i], new Vector3())) now.Add((t, solids[i]));
            }
            foreach (var pair in touching)
                if (!now.Contains(pair)) Tell(pair, "OnTriggerExit2D");
            foreach (var pair in now)
                if (!touching.Contains(pair)) Tell(pair, "OnTriggerEnter2D");
            touching = now;
        }

        /// <summary>
        /// A step is not taken when it would bring a solid collider of the body into a wall's, a solid
        /// collider that has no body.
        /// </summary>
        static bool Blocked(Rigidbody2D b, Vector3 move, List<Collider2D> solids, List<Rigidbody2D> owners)
        {
            for (int i = 0; i < solids.Count; i++)
            {
                if (!ReferenceEquals(owners[i], b)) continue;
                for (int w = 0; w < solids.Count; w++)
                    if (owners[w] is null && solids[i].Overlaps(solids[w], move) && !solids[i].Overlaps(solids[w], new Vector3())) return true;
            }
            return false;
        }

        static void Tell((Collider2D trigger, Collider2D solid) pair, string message)
        {
            Tell(pair.trigger, pair.solid, message);
            Tell(pair.solid, pair.trigger, message);
        }

        static void Tell(Collider2D to, Collider2D other, string message)
        {
            if (to.gameObject.destroyed) return;
            // Messages reach only scripts on the collider's own object, unlike Unity, which also
            // sends them to the object holding the attached Rigidbody2D.
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour) Engine.Call(c, message, other);
        }
    }
}
