// Stand-in for Unity's 2D physics (Unity does not run here): box colliders, bodies that block, and the trigger and
// collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Rect Box
        {
            get { return new Rect(transform.position.x, transform.position.y, 0, 0); }
        }
    }

    /// <summary>
    /// A box of size around the transform's position, moved by offset.
    /// </summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// Unlike Unity, this box ignores the transform's rotation and scale, so size and offset
        /// stay in world units.
        /// </summary>
        internal override Rect Box
        {
            get
            {
                Vector3 centre = transform.position;
                return new Rect(centre.x + offset.x - size.x / 2, centre.y + offset.y - size.y / 2, size.x, size.y);
            }
        }
    }

    /// <summary>
    /// Marks a moving body: two colliders report contacts only when one of them has a Rigidbody2D.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
    }

    /// <summary>
    /// Only gameObject is filled in this stub; Unity's Collision2D also carries the colliders,
    /// contact points and relative velocity.
    /// </summary>
    public sealed class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        private const float TouchDistance = 0.05f;

        private static List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();
        private static readonly Dictionary<GameObject, Vector3> lastPositions = new Dictionary<GameObject, Vector3>();

        /// <summary>
        /// An enabled collider of an active object whose box holds the point, else null.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Colliders().FirstOrDefault(c => c.Box.Contains(point));
        }

        internal static void Reset()
        {
            contacts.Clear();
            lastPositions.Clear();
        }

        /// <summary>
        /// After FixedUpdate: bodies that moved into a solid collider go back, then contacts begin and end.
        /// </summary>
        internal static void Step()
        {
            List<Collider2D> colliders = Colliders();
            foreach (Collider2D body in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() != null))
            {
                // Where Unity's solver pushes overlapping bodies apart, this stub puts a moved
                // body back where the last step left it.
                if (lastPositions.TryGetValue(body.gameObject, out Vector3 last) && last != body.transform.position
                    && colliders.Any(other => other.gameObject != body.gameObject && !other.isTrigger && Gap(body, other) < 0))
                {
                    body.transform.position = last;
                }
            }
            lastPositions.Clear();
            foreach (Collider2D body in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
            {
                lastPositions[body.gameObject] = body.transform.position;
            }

            List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (a.gameObject != b.gameObject
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && (trigger ? Gap(a, b) < 0 : Gap(a, b) <= TouchDistance))
                    {
                        touching.Add((a, b));
                    }
                }
            }
            List<(Collider2D, Collider2D)> began = touching.Except(contacts).ToList();
            List<(Collider2D, Collider2D)> ended = contacts.Except(touching).ToList();
            contacts = touching;
            // Only Enter and Exit are sent; Unity also sends OnTriggerStay2D and OnCollisionStay2D
            // each step while contact lasts.
            foreach ((Collider2D a, Collider2D b) in began)
            {
                Notify(a, b, "Enter");
            }
            foreach ((Collider2D a, Collider2D b) in ended)
            {
                Notify(a, b, "Exit");
            }
        }

        private static void Notify(Collider2D a, Collider2D b, string phase)
        {
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                if (self.destroyed || !self.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendTo(self.gameObject, "OnTrigger" + phase + "2D", other);
                }
                else
                {
                    Engine.SendTo(self.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = other.gameObject });
                }
            }
        }

        private static List<Collider2D> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// How far apart two boxes stand: below 0 they overlap.
        /// </summary>
        private static float Gap(Collider2D a, Collider2D b)
        {
            Rect boxA = a.Box, boxB = b.Box;
            float gapX = Math.Abs(boxA.center.x - boxB.center.x) - (boxA.width + boxB.width) / 2;
            float gapY = Math.Abs(boxA.center.y - boxB.center.y) - (boxA.height + boxB.height) / 2;
            return Math.Max(gapX, gapY);
        }
    }
}
