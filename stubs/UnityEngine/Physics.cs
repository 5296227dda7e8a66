// Stand-in for the Unity engine, not Unity's code: plain physics. A collider is a box of its size
// around its transform; bodies move by their velocity; contacts are not detected, the scene sends
// OnTriggerEnter and OnCollisionEnter itself.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>
        /// Hits the nearest enabled box collider that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            foreach (BoxCollider box in EngineLoop.Live<BoxCollider>())
            {
                Vector3 center = box.transform.position, half = Vector3.Scale(box.size, box.transform.lossyScale) / 2f;
                float near = 0f, far = box.enabled ? maxDistance : -1f;
                for (int i = 0; i < 3; i++)
                {
                    if (MathF.Abs(dir[i]) < 1e-6f)
                    {
                        far = MathF.Abs(origin[i] - center[i]) > half[i] ? -1f : far;
                        continue;
                    }
                    float t1 = (center[i] - half[i] - origin[i]) / dir[i], t2 = (center[i] + half[i] - origin[i]) / dir[i];
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (near <= far && (hitInfo.transform == null || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { transform = box.transform, distance = near };
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => velocity += force;

        internal override void Tick(float deltaTime)
        {
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                velocity += Physics.gravity * deltaTime;
            }
            transform.position += velocity * deltaTime;
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            isGrounded = motion.y <= 0f;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks straight toward its destination at its speed; there is no navigation mesh. A new
    /// destination's path is ready the next frame; until then remainingDistance still measures the
    /// old path (zero before the first).
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        private bool hasPath;
        private Vector3 target, pathEnd;
        public Vector3 destination { get => target; set { target = value; pathPending = true; } }
        public bool pathPending { get; private set; }
        public float speed = 3.5f;
        public bool autoBraking = true;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, pathEnd) : 0f;

        internal override void Tick(float deltaTime)
        {
            if (pathPending)
            {
                pathEnd = target;
                pathPending = false;
                hasPath = true;
                return;
            }
            if (!hasPath)
            {
                return;
            }
            Vector3 way = pathEnd - transform.position;
            transform.position = way.magnitude <= speed * deltaTime ? pathEnd : transform.position + way.normalized * speed * deltaTime;
        }
    }
}
