// Stand-in for the Unity engine's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, Collision2D,
// Physics2D, and the 3D Collider and BoxCollider, whose enabled flag alone is used): plain axis-aligned boxes, written for this stand-in. Bodies move by their velocity,
// a move into a solid collider is refused (OnCollisionStay2D to both), and boxes that start to
// overlap with a trigger among them get OnTriggerEnter2D once. Rotation is ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Step gathers the enabled colliders and the bodies on active live objects, moves each body,
    /// then rebuilds the set of overlapping trigger pairs and compares it with the last step's set,
    /// which Engine.reset clears along with the layer matrix.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    /// <summary>
    /// No gravity acts on these bodies, unlike Unity, where a dynamic Rigidbody2D falls by default.
    /// </summary>
    public class Rigidbody2D : Component
    {
        [SerializeField]
        private Vector2 m_Velocity;
        [SerializeField]
        private RigidbodyConstraints2D m_Constraints;

        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public RigidbodyConstraints2D constraints { get { return m_Constraints; } set { m_Constraints = value; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        static Physics2D()
        {
            Engine.reset += () =>
            {
                Array.Clear(ignored, 0, ignored.Length);
                touching.Clear();
            };
        }

        /// <summary>The project's collision matrix: colliders of these two layers never meet.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        internal static void Step()
        {
            var colliders = new List<Collider2D>();
            var bodies = new List<Rigidbody2D>();
            foreach (GameObject go in Engine.live)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider2D col && col.enabled) colliders.Add(col);
                    else if (c is Rigidbody2D body) bodies.Add(body);
                }
            }
            foreach (Rigidbody2D body in bodies) Move(body, colliders);

            var now = new HashSet<Tuple<Collider2D, Collider2D>>();
            foreach (Rigidbody2D body in bodies)
            {
                foreach (Collider2D a in colliders.Where(c => c.gameObject == body.gameObject))
                {
                    foreach (Collider2D b in colliders)
                    {
                        if ((a.isTrigger || b.isTrigger) && Meet(a, b) && Overlap(a, a.transform.position, b))
                        {
                            var pair = a.GetHashCode() < b.GetHashCode() ? Tuple.Create(a, b) : Tuple.Create(b, a);
                            if (now.Add(pair) && !touching.Contains(pair))
                            {
                                // Only OnTriggerEnter2D is sent here, and Move sends only
                                // OnCollisionStay2D; Unity also sends OnTriggerStay2D,
                                // OnTriggerExit2D, OnCollisionEnter2D and OnCollisionExit2D.
                                Send(a.gameObject, "OnTriggerEnter2D", b);
                                Send(b.gameObject, "OnTriggerEnter2D", a);
                            }
                        }
                    }
                }
            }
            touching = now;
        }

        static void Move(Rigidbody2D body, List<Collider2D> colliders)
        {
            Vector2 v = body.velocity;
            if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
            if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
            if (v.x == 0f && v.y == 0f) return;
            Vector3 from = body.transform.position;
            Vector3 to = from + (Vector3)(v * Time.deltaTime);
            var blockers = new List<Collider2D>();
            foreach (Collider2D mine in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
            {
                blockers.AddRange(colliders.Where(other => !other.isTrigger && Meet(mine, other)
                    && Overlap(mine, to, other) && !Overlap(mine, from, other)));
            }
            if (blockers.Count == 0)
            {
                body.transform.position = to;
                return;
            }
            foreach (Collider2D other in blockers.Distinct())
            {
                Send(body.gameObject, "OnCollisionStay2D", new Collision2D { gameObject = other.gameObject });
                Send(other.gameObject, "OnCollisionStay2D", new Collision2D { gameObject = body.gameObject });
            }
        }

        static bool Meet(Collider2D a, Collider2D b)
        {
            return a.gameObject != b.gameObject && !ignored[a.gameObject.layer, b.gameObject.layer];
        }

        static bool Overlap(Collider2D a, Vector3 positionOfA, Collider2D b)
        {
            Vector2 sa = Size(a), sb = Size(b);
            Vector3 pb = b.transform.position;
            float dx = Math.Abs(positionOfA.x + a.offset.x - pb.x - b.offset.x);
            float dy = Math.Abs(positionOfA.y + a.offset.y - pb.y - b.offset.y);
            return dx < (sa.x + sb.x) / 2f - 1e-4f && dy < (sa.y + sb.y) / 2f - 1e-4f;
        }

        static Vector2 Size(Collider2D c)
        {
            Vector3 scale = c.transform.lossyScale;
            Vector2 size = c is BoxCollider2D box ? box.size : Vector2.zero;
            return new Vector2(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y));
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, message, arg);
            }
        }
    }
}
