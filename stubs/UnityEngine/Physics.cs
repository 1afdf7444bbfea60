// Stand-in for the Unity engine, not the real one: plain physics written from how the game's
// scripts use it. Colliders are boxes along the world axes; bodies fall to the ground plane y = 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract Vector3 Min { get; }
        internal abstract Vector3 Max { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Min and Max ignore the object's rotation and localScale; Unity's BoxCollider turns and
        /// scales with its transform.
        /// </summary>
        internal override Vector3 Min { get { return transform.position + center - size / 2; } }
        internal override Vector3 Max { get { return transform.position + center + size / 2; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float drag;
        public bool detectCollisions = true;

        /// <summary>
        /// There is no mass, so the force acts as on a body of mass 1; Unity divides it by
        /// Rigidbody.mass.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Physics
    {
        internal static readonly HashSet<Tuple<Collider, Collider>> pairs = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>
        /// The nearest collider that the ray meets within maxDistance; one that the ray starts
        /// inside is passed over.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                Vector3 min = c.Min, max = c.Max;
                if (Inside(origin, min, max)) continue;
                float near = 0, far = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
                    || !Slab(origin.z, d.z, min.z, max.z, ref near, ref far)) continue;
                if (near <= best)
                {
                    best = near;
                    found = true;
                    hitInfo.transform = c.transform;
                    hitInfo.point = origin + d * near;
                }
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity);
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-9) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max)
        {
            return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        /// <summary>Enabled colliders of active objects whose body still detects collisions.</summary>
        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject g in Host.scene)
            {
                if (!g.activeInHierarchy) continue;
                Rigidbody rb = g.GetComponent<Rigidbody>();
                if (rb != null && !rb.detectCollisions) continue;
                foreach (Collider c in g.GetComponents<Collider>()) if (c.enabled) list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// Moves bodies and agents, then sends OnTriggerEnter to both objects of a pair that starts
        /// to overlap (one of them a trigger) and OnTriggerExit when they part. A pair whose
        /// collider is switched off or destroyed is dropped without a message, as in the engine.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (GameObject g in Host.scene.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                Rigidbody rb = g.GetComponent<Rigidbody>();
                if (rb != null) Move(rb, dt);
                NavMeshAgent agent = g.GetComponent<NavMeshAgent>();
                if (agent != null && agent.enabled) agent.Move(dt);
            }
            List<Collider> all = Colliders();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // No Rigidbody is required here; in Unity a trigger message is sent only when
                    // one of the two objects has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add(Tuple.Create(a, b));
                }
            }
            HashSet<Collider> live = new HashSet<Collider>(all);
            foreach (Tuple<Collider, Collider> p in pairs)
            {
                if (!now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)) Send(p, "OnTriggerExit");
            }
            foreach (Tuple<Collider, Collider> p in now)
            {
                if (!pairs.Contains(p)) Send(p, "OnTriggerEnter");
            }
            pairs.Clear();
            pairs.UnionWith(now);
        }

        static void Send(Tuple<Collider, Collider> p, string message)
        {
            Host.SendToObject(p.Item1.gameObject, message, p.Item2);
            Host.SendToObject(p.Item2.gameObject, message, p.Item1);
        }

        static void Move(Rigidbody rb, float dt)
        {
            if (rb.useGravity) rb.velocity.y -= 9.81f * dt;
            rb.velocity = rb.velocity * Math.Max(0, 1 - rb.drag * dt);
            Vector3 p = rb.transform.position + rb.velocity * dt;
            if (p.y < 0)
            {
                p.y = 0;
                if (rb.velocity.y < 0) rb.velocity.y = 0;
            }
            rb.transform.position = p;
        }
    }

    /// <summary>Goes straight towards its destination at speed, with no mesh to follow.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        internal void Move(float dt)
        {
            if (!hasDestination) return;
            Vector3 d = destination - transform.position;
            float step = speed * dt;
            // The agent moves at full speed from the first step and keeps its rotation; Unity's
            // agent speeds up by its acceleration and turns to face its path.
            transform.position = d.magnitude <= step ? destination : transform.position + d.normalized * step;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>A perspective ray from the camera through the screen point, (0, 0) at the bottom left.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float half = (float)Math.Tan(fieldOfView * Math.PI / 360);
            float x = (2 * position.x / Screen.width - 1) * half * Screen.width / Screen.height;
            float y = (2 * position.y / Screen.height - 1) * half;
            // The ray starts at the camera's position; Unity starts it on the near clip plane.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }
}
