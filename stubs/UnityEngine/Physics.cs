// Stand-in for Unity's 2D physics: colliders as boxes for point queries, bodies that keep their
// values, and joints that keep their motors. No simulation: the host moves bodies and reports
// contacts (Host.Contact). Not Unity's code.
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>Whether the point lies in its box: 1 x 1 around its object, times the object's scale.</summary>
        internal bool Holds(Vector2 point)
        {
            Vector3 scale = transform.lossyScale, center = transform.position;
            float halfWidth = Mathf.Abs(scale.x) / 2, halfHeight = Mathf.Abs(scale.y) / 2;
            return halfWidth > 0 && halfHeight > 0 && Mathf.Abs(point.x - center.x) <= halfWidth && Mathf.Abs(point.y - center.y) <= halfHeight;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class EdgeCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider { get; }

        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: the enabled collider of an active object that holds the point (the last in the hierarchy).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D hit = Host.Roots.ToList().SelectMany(g => g.GetComponentsInChildren<Collider2D>())
                .Where(c => c.enabled && c.Holds(origin)).LastOrDefault();
            return new RaycastHit2D { collider = hit };
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float rotation;
        public float mass = 1;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public bool freezeRotation;
        public bool simulated = true;

        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
        public float maxMotorTorque { get; set; }
    }

    public class WheelJoint2D : Behaviour
    {
        public bool useMotor;
        public JointMotor2D motor;
    }
}
