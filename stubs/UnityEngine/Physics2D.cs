// Stand-in for Unity's 2D physics: rigidbodies move by their velocity each step, and box colliders that
// overlap a rigidbody's collider send the trigger messages (Enter once, Stay each step, Exit when they part
// or one is disabled). No forces, gravity or collisions. Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static readonly List<(BoxCollider2D a, BoxCollider2D b)> contacts = new List<(BoxCollider2D, BoxCollider2D)>();

        // Nothing reads a ray's hit in the scripts: the stand-in's ray finds nothing.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;

        internal static void Step(float dt)
        {
            var live = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (var rb in live.OfType<Rigidbody2D>().Where(r => !r.destroyed))
                rb.position = rb.position + rb.velocity * dt;
            var colliders = live.OfType<BoxCollider2D>().Where(c => !c.destroyed && c.isActiveAndEnabled).ToList();
            var moving = colliders.Where(c => c.gameObject.GetComponentInParent<Rigidbody2D>() != null).ToList();
            var now = new List<(BoxCollider2D a, BoxCollider2D b)>();
            foreach (var a in moving)
                foreach (var b in colliders)
                    if (a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b)
                        && !now.Contains((b, a)) && !now.Contains((a, b)))
                        now.Add((a, b));
            foreach (var gone in contacts.Where(c => !now.Contains(c) && !now.Contains((c.b, c.a))).ToList())
                Exit(gone);
            foreach (var pair in now)
            {
                bool known = contacts.Contains(pair) || contacts.Contains((pair.b, pair.a));
                if (!known) contacts.Add(pair);
                Send(pair, known ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
        }

        // A collider deactivated, disabled or destroyed while overlapping sends Exit to both sides.
        internal static void Disable(Collider2D collider)
        {
            foreach (var pair in contacts.Where(c => c.a == collider || c.b == collider).ToList()) Exit(pair);
        }

        static void Exit((BoxCollider2D a, BoxCollider2D b) pair)
        {
            contacts.Remove(pair);
            Send(pair, "OnTriggerExit2D");
        }

        static void Send((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            foreach (var s in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(s, message, pair.b);
            foreach (var s in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(s, message, pair.a);
        }
    }
}
