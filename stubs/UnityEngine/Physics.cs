// Stand-in for the game engine's 2D physics: bodies move by their velocity, no gravity and no collisions;
// contacts, triggers and joint breaks are sent by the host as messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 extent { get { return new Vector2(0, 0); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 extent { get { return size * 0.5f; } }
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class FixedJoint2D : Joint2D { }

    public class HingeJoint2D : Joint2D
    {
        public JointMotor2D motor;
        public bool useMotor;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
        public ContactPoint2D(Vector2 point, Vector2 normal) { this.point = point; this.normal = normal; }
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
        public Collision2D(GameObject gameObject, params ContactPoint2D[] contacts) { this.gameObject = gameObject; this.contacts = contacts; }
    }

    public static class Physics2D
    {
        // The active colliders on the mask's layers whose box comes within the radius of the point.
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject g in Engine.scene)
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (Collider2D c in g.GetComponents<Collider2D>())
                {
                    Vector3 p = g.transform.position;
                    // Each collider is tested as an axis-aligned box of half-size extent, centred
                    // on its object's position, ignoring rotation, scale and offset, and a plain
                    // Collider2D as a point; Unity tests each collider's actual shape.
                    float dx = System.Math.Max(System.Math.Abs(point.x - p.x) - c.extent.x, 0);
                    float dy = System.Math.Max(System.Math.Abs(point.y - p.y) - c.extent.y, 0);
                    if (c.enabled && dx * dx + dy * dy <= radius * radius) found.Add(c);
                }
            }
            return found.ToArray();
        }
    }
}
