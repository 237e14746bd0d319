// Stand-in for the Unity engine: plain shape tests, trigger messages, falling bodies, a character
// controller that stands on solid boxes, and a nav mesh agent that walks straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        // Each shape is an axis-aligned core (a point, an upright segment or a box) grown by a radius.
        internal abstract (Vector3 min, Vector3 max, float radius) Shape();

        internal float Distance((Vector3 min, Vector3 max, float radius) other)
        {
            var (ownMin, ownMax, ownRadius) = Shape();
            var (min, max, radius) = other;
            static float Gap(float aMin, float aMax, float bMin, float bMax) => Math.Max(0, Math.Max(aMin - bMax, bMin - aMax));
            float x = Gap(ownMin.x, ownMax.x, min.x, max.x), y = Gap(ownMin.y, ownMax.y, min.y, max.y), z = Gap(ownMin.z, ownMax.z, min.z, max.z);
            return MathF.Sqrt(x * x + y * y + z * z) - ownRadius - radius;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override (Vector3, Vector3, float) Shape() => (transform.position, transform.position, radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override (Vector3, Vector3, float) Shape() => (transform.position - size / 2, transform.position + size / 2, 0);
    }

    // An upright capsule centred on its object.
    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        internal override (Vector3, Vector3, float) Shape()
        {
            var half = new Vector3(0, Math.Max(height / 2 - radius, 0), 0);
            return (transform.position - half, transform.position + half, radius);
        }

        // Moves by motion, but its bottom does not sink into a solid box below it.
        public void Move(Vector3 motion)
        {
            Vector3 next = transform.position + motion;
            float bottom = transform.position.y - height / 2;
            foreach (BoxCollider box in Physics.Live<BoxCollider>().Where(b => !b.isTrigger))
            {
                var (min, max, _) = box.Shape();
                bool above = next.x > min.x - radius && next.x < max.x + radius && next.z > min.z - radius && next.z < max.z + radius;
                if (above && bottom >= max.y - 0.001f && next.y - height / 2 < max.y)
                {
                    next.y = max.y + height / 2;
                }
            }
            transform.position = next;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        // A force over one 0.02 s physics step.
        public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) / mass * 0.02f;
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>
        /// An unknown name is added and given the next index here, where Unity returns -1, so
        /// GetMask sets a new bit instead of none.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public static class Physics
    {
        const float Gravity = -9.81f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<T> Live<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => c is Collider k ? k.enabled : !(c is Behaviour b) || b.enabled).ToList();

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Live<Collider>().Where(c => c.Distance((position, position, radius)) <= 0).ToArray();

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            OverlapSphere(position, radius).Any(c => (layerMask & (1 << c.gameObject.layer)) != 0);

        internal static void Reset() => touching.Clear();

        // Moves bodies and agents, then sends trigger messages to the scripts of both objects.
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                // Bodies only fall and drift: no collider stops them, unlike in Unity.
                body.velocity.y += Gravity * dt;
                body.transform.position += body.velocity * dt;
            }
            foreach (AI.NavMeshAgent agent in Live<AI.NavMeshAgent>())
            {
                agent.Walk(dt);
            }
            List<Collider> colliders = Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // One trigger in the pair is enough here; Unity also needs a Rigidbody or
                    // CharacterController on one of the two objects.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Distance(b.Shape()) <= 0)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now)
            {
                if (!touching.Contains((a, b)))
                {
                    Send(a, b, "OnTriggerEnter");
                }
                Send(a, b, "OnTriggerStay");
            }
            var live = new HashSet<Collider>(colliders);
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)))
            {
                Send(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        static void Send(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(script, message, b);
            }
            foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(script, message, a);
            }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float baseOffset;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always true and any point is taken, where Unity returns false when it cannot request
            // a path.
            return true;
        }

        // Straight across the flat floor toward the destination, facing the way it moves.
        internal void Walk(float dt)
        {
            if (destination is not Vector3 target)
            {
                return;
            }
            Vector3 from = transform.position;
            Vector3 to = Vector3.MoveTowards(from, new Vector3(target.x, from.y, target.z), speed * dt);
            if (Vector3.Distance(from, to) > 0)
            {
                transform.position = to;
                transform.rotation = Quaternion.Euler(0, MathF.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg, 0);
            }
        }
    }
}
