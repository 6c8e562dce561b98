// Stand-in for the Unity engine's 2D physics (UnityEngine.Physics2D, Rigidbody2D, Collider2D,
// CircleCollider2D, BoxCollider2D, Collision2D, ContactPoint2D, RaycastHit2D): a plain step with
// push-out, an elastic bounce and the collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;
        internal Vector2 m_force;
        internal Vector2? m_target;
        internal Vector2 m_motion;

        /// <summary>A kinematic body gets there at the next step.</summary>
        public void MovePosition(Vector2 position)
        {
            m_target = position;
        }

        public void AddForce(Vector2 force)
        {
            m_force += force;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal abstract bool Contains(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Contains(Vector2 point) => (point - (Vector2)transform.position).magnitude <= radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Contains(Vector2 point)
        {
            Vector2 d = point - (Vector2)transform.position;
            return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public Vector2 relativeVelocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>With a zero direction: the first collider under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>With a zero direction: every collider under the point.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            // Only colliders containing the origin are found and direction is ignored, unlike
            // Unity, which casts along the direction and returns hits ordered by distance.
            return Colliders().FindAll(c => c.Contains(origin)).ConvertAll(c => new RaycastHit2D { collider = c }).ToArray();
        }

        private static List<Collider2D> Colliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject root in Engine.s_roots.ToArray())
            {
                foreach (GameObject go in Engine.Tree(root, true))
                {
                    foreach (Component component in go.m_components)
                    {
                        if (component is Collider2D collider && collider.enabled)
                        {
                            found.Add(collider);
                        }
                    }
                }
            }
            return found;
        }

        internal static void Step(float deltaTime)
        {
            List<Collider2D> colliders = Colliders();
            foreach (GameObject root in Engine.s_roots.ToArray())
            {
                foreach (Rigidbody2D body in root.GetComponentsInChildren<Rigidbody2D>())
                {
                    if (body.gameObject.activeInHierarchy)
                    {
                        Move(body, deltaTime);
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Touch(colliders[i], colliders[j], touching);
                }
            }
            foreach ((Collider2D a, Collider2D b) in s_contacts)
            {
                if (!touching.Contains((a, b)) && a && b && !a.isTrigger && !b.isTrigger)
                {
                    Engine.SendToAll(a.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = b.gameObject, collider = b, contacts = new ContactPoint2D[0] });
                    Engine.SendToAll(b.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = a.gameObject, collider = a, contacts = new ContactPoint2D[0] });
                }
            }
            s_contacts.Clear();
            s_contacts.UnionWith(touching);
        }

        private static void Move(Rigidbody2D body, float deltaTime)
        {
            Vector2 from = body.transform.position;
            Vector2 to;
            if (body.isKinematic)
            {
                to = body.m_target ?? from + body.velocity * deltaTime;
            }
            else
            {
                // No gravity is applied to dynamic bodies here, unlike Unity, which adds gravity
                // times gravityScale every step.
                body.velocity += body.m_force / body.mass * deltaTime;
                to = from + body.velocity * deltaTime;
            }
            body.m_force = Vector2.zero;
            body.m_target = null;
            body.m_motion = (to - from) / deltaTime;
            body.transform.position = new Vector3(to.x, to.y, body.transform.position.z);
        }

        private static void Touch(Collider2D a, Collider2D b, HashSet<(Collider2D, Collider2D)> touching)
        {
            Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>();
            Rigidbody2D bodyB = b.GetComponent<Rigidbody2D>();
            bool dynamicA = bodyA != null && !bodyA.isKinematic;
            bool dynamicB = bodyB != null && !bodyB.isKinematic;
            bool trigger = a.isTrigger || b.isTrigger;
            if ((bodyA == null && bodyB == null) || bodyA == bodyB || (!trigger && !dynamicA && !dynamicB))
            {
                return;
            }
            if (!Overlap(a, b, out Vector2 normal, out float depth))
            {
                return;
            }
            bool first = !s_contacts.Contains((a, b));
            touching.Add((a, b));
            if (trigger)
            {
                // Triggers send only OnTriggerEnter2D here, unlike Unity, which also sends
                // OnTriggerStay2D and OnTriggerExit2D.
                if (first)
                {
                    Engine.SendToAll(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendToAll(b.gameObject, "OnTriggerEnter2D", a);
                }
                return;
            }
            Vector2 relative = (bodyA != null ? bodyA.m_motion : Vector2.zero) - (bodyB != null ? bodyB.m_motion : Vector2.zero);
            float inverseA = dynamicA ? 1 / bodyA.mass : 0;
            float inverseB = dynamicB ? 1 / bodyB.mass : 0;
            float share = inverseA + inverseB;
            if (depth > 0)
            {
                a.transform.position += (Vector3)(normal * (depth * inverseA / share));
                b.transform.position -= (Vector3)(normal * (depth * inverseB / share));
            }
            float approach = Vector2.Dot(relative, normal);
            if (approach < 0)
            {
                // The factor 2 gives a fully elastic bounce, unlike Unity, whose default physics
                // material has zero bounciness.
                float impulse = -2 * approach / share;
                if (dynamicA)
                {
                    bodyA.velocity += normal * (impulse * inverseA);
                }
                if (dynamicB)
                {
                    bodyB.velocity -= normal * (impulse * inverseB);
                }
            }
            string message = first ? "OnCollisionEnter2D" : "OnCollisionStay2D";
            Vector2 point = (Vector2)a.transform.position - normal * Radius(a);
            Engine.SendToAll(a.gameObject, message, new Collision2D { gameObject = b.gameObject, collider = b, relativeVelocity = relative, contacts = new[] { new ContactPoint2D { point = point, normal = normal } } });
            Engine.SendToAll(b.gameObject, message, new Collision2D { gameObject = a.gameObject, collider = a, relativeVelocity = relative * -1, contacts = new[] { new ContactPoint2D { point = point, normal = normal * -1 } } });
        }

        private static float Radius(Collider2D collider) => collider is CircleCollider2D circle ? circle.radius : 0;

        /// <summary>Circles against circles and boxes; the normal points from b to a.</summary>
        private static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out float depth)
        {
            normal = new Vector2(0, 1);
            depth = 0;
            if (!(a is CircleCollider2D circle))
            {
                bool found = b is CircleCollider2D && Overlap(b, a, out normal, out depth);
                normal = normal * -1;
                return found;
            }
            Vector2 centre = circle.transform.position;
            Vector2 other = b.transform.position;
            Vector2 closest = other;
            if (b is BoxCollider2D box)
            {
                closest = new Vector2(Math.Clamp(centre.x, other.x - box.size.x / 2, other.x + box.size.x / 2), Math.Clamp(centre.y, other.y - box.size.y / 2, other.y + box.size.y / 2));
                if (closest.x == centre.x && closest.y == centre.y)
                {
                    // The centre is inside the box: out through the nearest side.
                    Vector2 d = centre - other;
                    float outX = box.size.x / 2 - Math.Abs(d.x);
                    float outY = box.size.y / 2 - Math.Abs(d.y);
                    normal = outX < outY ? new Vector2(Math.Sign(d.x) == 0 ? 1 : Math.Sign(d.x), 0) : new Vector2(0, Math.Sign(d.y) == 0 ? 1 : Math.Sign(d.y));
                    depth = Math.Min(outX, outY) + circle.radius;
                    return true;
                }
            }
            Vector2 offset = centre - closest;
            float distance = offset.magnitude;
            depth = circle.radius + Radius(b) - distance;
            if (distance > 0)
            {
                normal = offset / distance;
            }
            return depth > -0.01f;
        }
    }
}
