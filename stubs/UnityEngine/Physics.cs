// Stand-in for the Unity engine: just enough physics for the game. Axis-aligned collider bounds
// from position and scale, gravity for bodies that rest on nothing, and OnCollisionEnter when
// bounds begin to overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Step never reads angularVelocity or freezeRotation, so a body never turns here, whereas
        /// Unity integrates angular velocity.
        /// </summary>
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
    }

    public abstract class Collider : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        protected abstract Bounds LocalBounds { get; }

        /// <summary>
        /// These bounds come from position and lossy scale only. Unity's bounds enclose the rotated
        /// shape, but here a rotated collider keeps its unrotated box.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var local = LocalBounds;
                var size = Vector3.Scale(local.size, s);
                return new Bounds(transform.position + Vector3.Scale(local.center, s),
                    new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        protected override Bounds LocalBounds => new Bounds(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        protected override Bounds LocalBounds => new Bounds(center, Vector3.one * radius * 2);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        protected override Bounds LocalBounds => new Bounds(center, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2));
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        protected override Bounds LocalBounds => sharedMesh == null ? new Bounds() : sharedMesh.bounds;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<KeyValuePair<Collider, Collider>> _contacts = new HashSet<KeyValuePair<Collider, Collider>>();

        static bool Rests(Bounds a, Bounds on)
        {
            return a.min.y <= on.max.y + 0.01f && a.min.y >= on.max.y - 0.05f
                && a.min.x < on.max.x && on.min.x < a.max.x && a.min.z < on.max.z && on.min.z < a.max.z;
        }

        internal static void Step(float dt)
        {
            var components = Engine.ActiveComponents();
            var colliders = components.OfType<Collider>().Where(c => c.enabled).ToList();
            var bounds = colliders.Select(c => c.bounds).ToList();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            foreach (var body in components.OfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                bool resting = false;
                for (int i = 0; i < colliders.Count && !resting; i++)
                {
                    if (bodies[i] != body)
                    {
                        continue;
                    }
                    for (int j = 0; j < colliders.Count && !resting; j++)
                    {
                        resting = bodies[j] != body && Rests(bounds[i], bounds[j]);
                    }
                }
                var v = body.velocity;
                if (body.useGravity && !resting)
                {
                    v += gravity * dt;
                }
                else if (resting && v.y < 0)
                {
                    v.y = 0;
                }
                body.velocity = v;
                // The body moves without being pushed out of anything it overlaps. Unlike Unity, a
                // falling body stops only if Rests finds it inside the thin band above a surface,
                // so a fast one can pass straight through.
                body.transform.position += v * dt;
            }

            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (bodies[i] == null)
                {
                    continue;
                }
                var bi = colliders[i].bounds;
                for (int j = 0; j < colliders.Count; j++)
                {
                    if (bodies[j] == bodies[i] || (bodies[j] != null && j < i) || !bi.Intersects(colliders[j].bounds))
                    {
                        continue;
                    }
                    var pair = new KeyValuePair<Collider, Collider>(colliders[i], colliders[j]);
                    now.Add(pair);
                    if (!_contacts.Contains(pair))
                    {
                        Enter(colliders[i], colliders[j]);
                        Enter(colliders[j], colliders[i]);
                    }
                }
            }
            _contacts.Clear();
            _contacts.UnionWith(now);
        }

        /// <summary>
        /// Only OnCollisionEnter is sent. Unity also sends OnCollisionStay and OnCollisionExit.
        /// </summary>
        static void Enter(Collider self, Collider other)
        {
            if (self._destroyed || other._destroyed)
            {
                return;
            }
            var collision = new Collision { collider = other };
            foreach (var c in self.gameObject._components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(c, "OnCollisionEnter", collision);
            }
        }
    }
}
