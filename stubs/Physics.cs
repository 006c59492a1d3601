// Stand-in for Unity's physics, navigation and camera (UnityEngine, UnityEngine.AI): sphere colliders,
// rigidbodies, trigger messages, raycasts, straight-line agents and a top-down orthographic view.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        /// <summary>
        /// Every collider here is a sphere whose size is radius times the largest axis of
        /// lossyScale, as with Unity's SphereCollider; Unity's base Collider has no radius.
        /// </summary>
        public float radius = 0.5f;
        public bool isTrigger;
        internal float size
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * MathF.Max(s.x, MathF.Max(s.y, s.z));
            }
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public Vector3 velocity;

        /// <summary>
        /// Changes velocity at once by force times Time.deltaTime over mass, while Unity applies a
        /// force in its next physics step using the fixed time step.
        /// </summary>
        public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * (Time.deltaTime / mass);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Moves the rigidbodies, then sends OnTriggerEnter/Stay/Exit to both objects of each pair
        // that overlaps where one is a trigger.
        internal static void Step()
        {
            foreach (var rb in Host.All<Rigidbody>())
            {
                if (rb.useGravity)
                    rb.velocity += new Vector3(0f, -9.81f, 0f) * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            var all = Host.All<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            // Unlike Unity, a pair needs no Rigidbody on either object to get trigger messages:
            // any two colliders on different objects, one a trigger, closer than their summed
            // sizes, count.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject
                        && Vector3.Distance(all[i].transform.position, all[j].transform.position) < all[i].size + all[j].size)
                        now.Add((all[i], all[j]));
            foreach (var p in now)
                Tell(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed))
                Tell(p, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider a, Collider b) p, string message)
        {
            p.a.gameObject.SendMessage(message, p.b);
            p.b.gameObject.SendMessage(message, p.a);
        }

        // The nearest collider along the ray, leaving out one that holds the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction / direction.magnitude;
            foreach (var c in Host.All<Collider>())
            {
                Vector3 l = c.transform.position - origin;
                float along = Vector3.Dot(l, d), r = c.size;
                float miss = Vector3.Dot(l, l) - along * along;
                if (l.magnitude <= r || miss > r * r)
                    continue;
                float t = along - MathF.Sqrt(r * r - miss);
                if (t >= 0f && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = t };
            }
            return hitInfo.collider != null;
        }
    }

    // Looks straight down on the ground plane: x across the screen, z up it.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f, aspect = 0.5625f;
        public int pixelWidth = 1080, pixelHeight = 1920;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.z - c.z) / (2f * orthographicSize) + 0.5f, c.y - p.y);
        }

        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
    }
}

namespace UnityEngine.AI
{
    // Walks straight to its destination over the ground plane, facing the way it goes.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public float remainingDistance => destination == null ? 0f : Flat(destination.Value - transform.position).magnitude;

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

        internal void Move()
        {
            if (!enabled || destination == null)
                return;
            Vector3 way = Flat(destination.Value - transform.position);
            if (way.magnitude > 0f)
                transform.rotation = Quaternion.LookRotation(way);
            transform.position = Vector3.MoveTowards(transform.position, transform.position + way, speed * Time.deltaTime);
        }
    }
}
