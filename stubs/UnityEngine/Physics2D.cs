// A plain stand-in for the Unity engine: 2D physics with axis-aligned boxes, mass 1 and no rotation
// of colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    /// <summary>Mass 1.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>The transform's angle about z, in degrees.</summary>
        public float rotation
        {
            get => transform.rotation.z;
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;

        /// <summary>
        /// The angle changes at once, unlike Unity, where MoveRotation takes effect during the next
        /// physics step.
        /// </summary>
        public void MoveRotation(float angle) => rotation = angle;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>Centred on the transform's position, size times |localScale|.</summary>
    public class BoxCollider2D : Collider2D
    {
        /// <summary>How deep boxes must overlap to count, so that boxes pushed back to touching do not.</summary>
        const float Skin = 1e-4f;

        public Vector2 size = new Vector2(1, 1);

        internal Vector2 center => transform.position;
        internal Vector2 extents => new Vector2(size.x * Math.Abs(transform.localScale.x) / 2, size.y * Math.Abs(transform.localScale.y) / 2);

        internal bool Overlaps(BoxCollider2D other) =>
            Math.Abs(center.x - other.center.x) < extents.x + other.extents.x - Skin &&
            Math.Abs(center.y - other.center.y) < extents.y + other.extents.y - Skin;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Shared by all scenes.</summary>
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> triggers = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>The nearest box that the ray enters within the distance; a box that holds the origin is passed over.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            foreach (var box in PlayerLoop.Live<BoxCollider2D>())
            {
                Vector2 c = box.center, e = box.extents;
                // Unity, by default, reports a collider that holds the origin; here such a box is
                // skipped.
                if (Math.Abs(origin.x - c.x) < e.x && Math.Abs(origin.y - c.y) < e.y)
                    continue;
                var (enterX, exitX) = Slab(origin.x, direction.x, c.x, e.x);
                var (enterY, exitY) = Slab(origin.y, direction.y, c.y, e.y);
                // enter counts lengths of direction, which is not normalised here. A direction
                // longer than 1 therefore reaches past distance, unlike Unity, which measures
                // distance in world units.
                float enter = Math.Max(enterX, enterY);
                if (enter >= 0 && enter <= Math.Min(exitX, exitY) && enter <= distance)
                {
                    hit.collider = box;
                    distance = enter;
                }
            }
            return hit;
        }

        /// <summary>Where along the ray it is between the box's two sides on one axis.</summary>
        static (float, float) Slab(float origin, float direction, float center, float extent)
        {
            if (direction == 0)
                return Math.Abs(origin - center) <= extent ? (float.NegativeInfinity, float.PositiveInfinity) : (float.PositiveInfinity, float.NegativeInfinity);
            float near = (center - extent - origin) / direction, far = (center + extent - origin) / direction;
            return (Math.Min(near, far), Math.Max(near, far));
        }

        /// <summary>Moves the bodies, pushing them out of solid boxes, then tells of new contacts and of triggers.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var boxes = PlayerLoop.Live<BoxCollider2D>();
            var touching = new HashSet<(GameObject, GameObject)>();
            foreach (var body in PlayerLoop.Live<Rigidbody2D>())
            {
                body.velocity += gravity * body.gravityScale * dt;
                Move(body, boxes, touching, body.velocity.x * dt, 0);
                Move(body, boxes, touching, 0, body.velocity.y * dt);
            }
            foreach (var (a, b) in touching.Where(pair => !contacts.Contains(pair) && !contacts.Contains((pair.Item2, pair.Item1))))
            {
                a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
                b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
            }
            // Only new contacts are told here; Unity also sends OnCollisionStay2D while a contact
            // lasts and OnCollisionExit2D when it ends.
            contacts = touching;

            var overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && (boxes[i].GetComponent<Rigidbody2D>() || boxes[j].GetComponent<Rigidbody2D>()) && boxes[i].Overlaps(boxes[j]))
                        overlapping.Add((boxes[i], boxes[j]));
            foreach (var (a, b) in overlapping.Except(triggers))
                Tell("OnTriggerEnter2D", a, b);
            // OnTriggerStay2D is never sent, unlike in Unity.
            foreach (var (a, b) in triggers.Except(overlapping))
                Tell("OnTriggerExit2D", a, b);
            triggers = overlapping;
        }

        static void Move(Rigidbody2D body, List<BoxCollider2D> boxes, HashSet<(GameObject, GameObject)> touching, float dx, float dy)
        {
            if (dx == 0 && dy == 0)
                return;
            var transform = body.transform;
            transform.position = new Vector3(transform.position.x + dx, transform.position.y + dy, transform.position.z);
            var box = body.GetComponent<BoxCollider2D>();
            if (box == null || box.isTrigger)
                return;
            foreach (var other in boxes.Where(o => !o.isTrigger && o.gameObject != body.gameObject && box.Overlaps(o)))
            {
                if (dx != 0)
                {
                    transform.position.x = other.center.x + Math.Sign(-dx) * (other.extents.x + box.extents.x);
                    body.velocity.x = 0;
                }
                else
                {
                    transform.position.y = other.center.y + Math.Sign(-dy) * (other.extents.y + box.extents.y);
                    body.velocity.y = 0;
                }
                if (!touching.Contains((other.gameObject, body.gameObject)))
                    touching.Add((body.gameObject, other.gameObject));
            }
        }

        static void Tell(string message, Collider2D a, Collider2D b)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }
    }
}
