// Stand-in for the Unity engine (UnityEngine): plain 2D physics. Bodies move by their velocity and
// gravity each fixed step and rest on top of static solid colliders; nothing else is resolved.
// Overlaps send the trigger and collision messages. Not a physics engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float angularVelocity;

        public void AddForce(Vector2 force)
        {
            AddForce(force, ForceMode2D.Force);
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // Mass is not applied: velocity gains the force itself, times the fixed step for
            // Force, unlike Unity, which divides by the body's mass.
            velocity += force * (mode == ForceMode2D.Impulse ? 1f : Engine.FixedStep);
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque * Engine.FixedStep;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1f, 1f);

        internal Bounds box
        {
            // The box ignores the transform's scale and any collider offset, unlike Unity, where
            // both change a BoxCollider2D's bounds.
            get { return new Bounds(transform.position, new Vector3(size.x, size.y, 0f)); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics2D
    {
        const float Touch = 0.001f;

        internal static HashSet<(Collider2D, Collider2D, bool)> contacts = new HashSet<(Collider2D, Collider2D, bool)>();

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.Live<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            return OverlapCircle(point, 0f, layerMask);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders(layerMask))
            {
                Bounds b = c.box;
                float dx = System.Math.Max(Mathf.Abs(point.x - b.center.x) - b.extents.x, 0f);
                float dy = System.Math.Max(Mathf.Abs(point.y - b.center.y) - b.extents.y, 0f);
                if (dx * dx + dy * dy <= radius * radius)
                    return c;
            }
            return null;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return Mathf.Abs(a.center.x - b.center.x) <= a.extents.x + b.extents.x + Touch
                && Mathf.Abs(a.center.y - b.center.y) <= a.extents.y + b.extents.y + Touch;
        }

        /// <summary>
        /// One fixed step: gravity and velocity move each body, a body coming down onto the top of
        /// a static solid collider rests there, then overlaps send their messages.
        /// </summary>
        internal static void Step()
        {
            Collider2D[] colliders = Colliders(~0).ToArray();
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>().ToArray())
            {
                body.velocity += new Vector2(0f, -9.81f) * body.gravityScale * Engine.FixedStep;
                Transform t = body.transform;
                float before = t.position.y;
                t.position += (Vector3)(body.velocity * Engine.FixedStep);
                t.eulerAngles += new Vector3(0f, 0f, body.angularVelocity * Engine.FixedStep);
                foreach (Collider2D own in body.gameObject.components.OfType<Collider2D>().Where(c => !c.isTrigger && c.enabled))
                {
                    foreach (Collider2D ground in colliders)
                    {
                        if (ground.isTrigger || ground.GetComponent<Rigidbody2D>() != null || ground.gameObject == body.gameObject)
                            continue;
                        Bounds a = own.box, b = ground.box;
                        float top = b.center.y + b.extents.y;
                        float bottom = a.center.y - a.extents.y;
                        if (body.velocity.y <= 0f && Mathf.Abs(a.center.x - b.center.x) < a.extents.x + b.extents.x
                            && bottom < top && before - a.extents.y >= top - 0.05f)
                        {
                            t.position += new Vector3(0f, top - bottom, 0f);
                            body.velocity.y = 0f;
                        }
                    }
                }
            }

            colliders = Colliders(~0).ToArray();
            HashSet<(Collider2D, Collider2D, bool)> now = new HashSet<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null))
                        continue;
                    if (Overlap(a.box, b.box))
                        now.Add((a, b, a.isTrigger || b.isTrigger));
                }
            }
            foreach ((Collider2D a, Collider2D b, bool trigger) in now)
            {
                bool started = !contacts.Contains((a, b, trigger));
                // For solid contacts only the enter message is sent; OnCollisionStay2D and
                // OnCollisionExit2D are never sent here, unlike Unity.
                if (trigger)
                    Both(a, b, started ? "OnTriggerEnter2D" : "OnTriggerStay2D");
                else if (started)
                    Both(a, b, "OnCollisionEnter2D");
            }
            foreach ((Collider2D a, Collider2D b, bool trigger) in contacts)
            {
                if (trigger && !now.Contains((a, b, trigger)) && a && b && Engine.IsLive(a.gameObject) && Engine.IsLive(b.gameObject))
                    Both(a, b, "OnTriggerExit2D");
            }
            contacts = now;
        }

        static void Both(Collider2D a, Collider2D b, string message)
        {
            bool collision = message == "OnCollisionEnter2D";
            if (a && Engine.IsLive(a.gameObject))
                Engine.Send(a.gameObject, message, collision ? new Collision2D { gameObject = b.gameObject } : b);
            if (b && Engine.IsLive(b.gameObject))
                Engine.Send(b.gameObject, message, collision ? new Collision2D { gameObject = a.gameObject } : a);
        }
    }
}
