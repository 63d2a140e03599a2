// Stand-in for the game engine's physics (UnityEngine): axis-aligned box colliders, triggers,
// rays and bodies that move by their velocity, with no gravity and no collisions. Also the
// navigation agent (UnityEngine.AI), which walks straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CollisionDetectionMode { Discrete, Continuous }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        // Sized by the object's own localScale; rotation is ignored.
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.localScale;
            Vector3 middle = transform.position + new Vector3(center.x * scale.x, center.y * scale.y, center.z * scale.z);
            Vector3 half = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)) / 2;
            min = middle - half;
            max = middle + half;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public CollisionDetectionMode collisionDetectionMode;
        public Vector3 velocity;

        /// <summary>
        /// The force changes velocity at once and no mass is taken into account, which matches a
        /// body of mass 1 under Unity's default force mode.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
            {
                velocity += force * Time.deltaTime;
            }
        }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Transform transform, Vector3 point, float distance)
        {
            this.transform = transform;
            this.point = point;
            this.distance = distance;
        }

        public Transform transform { get; }
        public Vector3 point { get; }
        public float distance { get; }
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes() => Host.ActiveComponents().OfType<BoxCollider>().ToList();

        /// <summary>
        /// The nearest box along the ray; a box that holds the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Boxes())
            {
                box.Bounds(out Vector3 min, out Vector3 max);
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = origin[axis], v = d[axis];
                    inside &= o >= min[axis] && o <= max[axis];
                    if (Math.Abs(v) < 1e-7f)
                    {
                        if (o < min[axis] || o > max[axis])
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float t1 = (min[axis] - o) / v, t2 = (max[axis] - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && (hitInfo.transform is null || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit(box.transform, origin + d * near, near);
                }
            }
            return hitInfo.transform is not null;
        }

        internal static void Reset() => touching.Clear();

        internal static void Simulate()
        {
            foreach (Component c in Host.ActiveComponents().ToList())
            {
                if (c is Rigidbody body && !body.isKinematic)
                {
                    body.transform.position += body.velocity * Time.deltaTime;
                }
                else if (c is AI.NavMeshAgent agent && agent.enabled)
                {
                    agent.Move();
                }
            }
            // A pair with a trigger sends Enter once, Stay each step and Exit when they part.
            List<BoxCollider> boxes = Boxes();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // A trigger pair is reported whether or not either object has a Rigidbody,
                    // unlike Unity, which sends trigger messages only when at least one of the two
                    // has one.
                    if ((a.isTrigger || b.isTrigger) && Overlap(a, b))
                    {
                        now.Add((a, b));
                        Tell(a, b, touching.Remove((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                    }
                }
            }
            foreach ((BoxCollider a, BoxCollider b) in touching)
            {
                Tell(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            a.Bounds(out Vector3 minA, out Vector3 maxA);
            b.Bounds(out Vector3 minB, out Vector3 maxB);
            return Enumerable.Range(0, 3).All(axis => minA[axis] <= maxB[axis] && minB[axis] <= maxA[axis]);
        }

        static void Tell(BoxCollider a, BoxCollider b, string message)
        {
            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>().Concat(b.gameObject.components.OfType<MonoBehaviour>()).ToList())
            {
                if (Host.Runs(script))
                {
                    Host.Call(script, message, script.gameObject == a.gameObject ? b : a);
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        Vector3? target;

        public Vector3 destination
        {
            get { return target ?? transform.position; }
            set { target = value; }
        }

        // Each step: straight toward the destination by speed x deltaTime, facing it.
        internal void Move()
        {
            Vector3 way = destination - transform.position;
            float step = Math.Min(speed * Time.deltaTime, way.magnitude);
            if (step > 0)
            {
                // The agent faces the way at once and moves at full speed from its first step,
                // unlike Unity's agent, which turns at angularSpeed and speeds up by acceleration.
                transform.rotation = Quaternion.LookRotation(way);
                transform.position += way.normalized * step;
            }
        }
    }
}
