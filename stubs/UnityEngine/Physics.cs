// Stand-in for the Unity engine (not the engine itself): box colliders as axis-aligned boxes,
// raycasts, trigger and collision messages, rigidbodies that move by their velocity, and a
// navmesh agent that walks straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual (Vector3 min, Vector3 max) Bounds => (transform.position, transform.position);
        internal bool Live => enabled && !Dead && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                // Rotation moves the center but not the box, and scale is ignored, unlike Unity's
                // oriented, scaled box.
                Vector3 c = transform.position + transform.rotation * center, h = new Vector3(MathF.Abs(size.x), MathF.Abs(size.y), MathF.Abs(size.z)) / 2;
                return (c - h, c + h);
            }
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// There is no gravity, mass or collision response: the body only moves by its velocity,
        /// unlike Unity.
        /// </summary>
        public Vector3 velocity;
        /// <summary>
        /// This acts as Unity's ForceMode.Force with a mass of 1.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => s_Touching.Clear();

        private static List<Collider> Colliders() =>
            EngineLoop.SceneObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

        // The nearest enabled, non-trigger collider along the ray, skipping one that holds its start.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = maxDistance;
            bool found = false;
            // Triggers are skipped, unlike Unity, which by default also hits triggers.
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                var (min, max) = c.Bounds;
                float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
                int axis = 0;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = Get(origin, i), v = Get(d, i), lo = Get(min, i), hi = Get(max, i);
                    if (MathF.Abs(v) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tIn) { tIn = t1; axis = i; }
                    tOut = Math.Min(tOut, t2);
                    miss = tIn > tOut;
                }
                if (miss || tIn < 0 || tIn > best) continue;
                best = tIn;
                found = true;
                var normal = new float[3];
                normal[axis] = Get(d, axis) > 0 ? -1 : 1;
                hitInfo = new RaycastHit { point = origin + d * tIn, normal = new Vector3(normal[0], normal[1], normal[2]), distance = tIn, collider = c };
            }
            return found;
        }

        private static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        private static bool Overlap(Collider a, Collider b)
        {
            var (amin, amax) = a.Bounds;
            var (bmin, bmax) = b.Bounds;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        private static Transform Root(Transform t) => t.parent is null ? t : Root(t.parent);

        internal static void Step(float dt)
        {
            foreach (var g in EngineLoop.SceneObjects())
            {
                var rb = g.GetComponent<Rigidbody>();
                if (rb) g.transform.position += rb.velocity * dt;
                var agent = g.GetComponent<AI.NavMeshAgent>();
                if (agent && agent.enabled) agent.Walk(dt);
            }

            // Colliders of one hierarchy are one body and do not touch each other.
            var colliders = Colliders();
            var touching = new HashSet<(Collider, Collider)>();
            // Messages go to any two overlapping colliders, without the Rigidbody that Unity
            // requires, and OnCollisionStay and OnCollisionExit are never sent.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Root(colliders[i].transform) != Root(colliders[j].transform) && Overlap(colliders[i], colliders[j]))
                        touching.Add((colliders[i], colliders[j]));

            foreach (var (a, b) in touching)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!s_Touching.Contains((a, b)))
                {
                    if (trigger) { Both(a, b, "OnTriggerEnter", a, b); }
                    else Both(a, b, "OnCollisionEnter", new Collision { collider = a }, new Collision { collider = b });
                }
                if (trigger && a.Live && b.Live) Both(a, b, "OnTriggerStay", a, b);
            }
            foreach (var (a, b) in s_Touching.Where(p => !touching.Contains(p)))
                if ((a.isTrigger || b.isTrigger) && a.Live && b.Live) Both(a, b, "OnTriggerExit", a, b);
            s_Touching = touching;
        }

        // a's object hears about b, and b's about a.
        private static void Both(Collider a, Collider b, string message, object aArg, object bArg)
        {
            if (a.Live) EngineLoop.SendToObject(a.gameObject, message, bArg);
            if (b.Live) EngineLoop.SendToObject(b.gameObject, message, aArg);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination;
        private bool m_HasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            m_HasDestination = true;
            return true;
        }

        internal void Walk(float dt)
        {
            if (isStopped || !m_HasDestination) return;
            Vector3 to = destination - transform.position, flat = new Vector3(to.x, 0, to.z);
            // turns to where it walks, as the engine's agent does
            if (flat.magnitude > 1e-3f) transform.rotation = Quaternion.LookRotation(flat);
            // The agent moves at full speed at once and straight through height too, with no
            // acceleration or stopping distance as Unity's agent has.
            transform.position += to.magnitude <= speed * dt ? to : to.normalized * speed * dt;
        }
    }
}
