// Stand-in for Unity's physics and navigation: only the members that the game's scripts call. All
// colliders are round (circles in 2D); rigidbodies have unit mass and no gravity; an agent walks
// straight to its destination. Engine runs Step once a frame while time runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        public bool enabled = true;
    }

    public class CharacterController : Collider { }

    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;

        internal Collision(Collider other) => collider = other;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force) => velocity += force;
    }

    public class NavMeshAgent : Component
    {
        public float speed = 3.5f, acceleration = 8;
        Vector3 destination;
        bool walking;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return walking = true;
        }

        public void Stop() => walking = false;

        /// <summary>One step toward the destination; false when it stands still.</summary>
        internal bool Walk(float seconds)
        {
            if (!walking)
                return false;
            var way = destination - transform.position;
            float step = speed * seconds, left = way.magnitude;
            walking = left > step;
            transform.position = walking ? transform.position + way * (step / left) : destination;
            return true;
        }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest enabled collider of an active object that the ray enters within distance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            float length = direction.magnitude;
            if (length == 0)
                return false;
            foreach (var c in Colliders())
            {
                var toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, direction) / length;
                float inside = c.radius * c.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
                float entry = along - MathF.Sqrt(Math.Max(inside, 0));
                if (inside >= 0 && entry >= 0 && entry <= distance)
                {
                    distance = entry;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        static List<Collider> Colliders() =>
            Engine.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static void Reset() => touching.Clear();

        /// <summary>
        /// Moves bodies and agents, then tells both colliders of each pair that starts to overlap, where one
        /// of them moved: OnTriggerEnter when either is a trigger, else OnCollisionEnter; once until they part.
        /// </summary>
        internal static void Step()
        {
            var moved = new HashSet<GameObject>();
            foreach (var o in Engine.scene.Where(o => o.activeInHierarchy).ToList())
            {
                var body = o.rigidbody;
                if (body != null && body.velocity.magnitude > 0)
                {
                    o.transform.position += body.velocity * Time.deltaTime;
                    moved.Add(o);
                }
                if (o.GetComponent<NavMeshAgent>()?.Walk(Time.deltaTime) == true)
                    moved.Add(o);
            }
            var all = Colliders();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    var pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
                        touching.Remove(pair);
                    else if (touching.Add(pair) && (moved.Contains(a.gameObject) || moved.Contains(b.gameObject)))
                    {
                        bool trigger = a.isTrigger || b.isTrigger;
                        Engine.Message(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision(b));
                        Engine.Message(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision(a));
                    }
                }
        }
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction, as the game calls it: the 2D collider of an active object under origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Engine.scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider2D>()).FirstOrDefault(c =>
                c != null && MathF.Pow(c.transform.position.x - origin.x, 2) + MathF.Pow(c.transform.position.y - origin.y, 2) <= c.radius * c.radius)
        };
    }
}
