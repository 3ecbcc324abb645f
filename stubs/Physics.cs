// Stand-in for the Unity engine's 2D physics: bodies and joints keep what is set, colliders are
// boxes, and raycasts and overlaps are real geometry. Leaves out the simulation: nothing moves or
// collides by itself; the host sends contacts with SendMessage where the physics would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>The engine's own layers keep their numbers; other names are numbered from 8 up.</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a layer name that is not defined, and its GetMask skips such a
            // name; this stub appends the name and returns its new index.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        /// <summary>
        /// A PolygonCollider2D is treated as this 1 by 1 box around its offset, unlike Unity, which
        /// uses the polygon's own shape.
        /// </summary>
        internal virtual Vector2 extent => Vector2.one;

        internal (Vector2 min, Vector2 max) Box()
        {
            Vector2 centre = (Vector2)transform.position + offset;
            return (centre - extent / 2, centre + extent / 2);
        }

        internal bool Live(int mask) => enabled && gameObject.activeInHierarchy && (mask & (1 << gameObject.layer)) != 0;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 extent => size;
    }

    public class PolygonCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>
        /// With Unity's default ForceMode2D.Force, velocity changes by the force times the time
        /// step over the mass; here the force is added to the velocity as it is.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force;

        /// <summary>True where a collider of this object overlaps one of another object on those layers.</summary>
        public bool IsTouchingLayers(int layerMask) =>
            gameObject.components.OfType<Collider2D>().Where(c => c.enabled).Any(mine => Physics2D.Colliders(layerMask).Any(other =>
            {
                if (other.gameObject == gameObject) return false;
                var (a, b) = (mine.Box(), other.Box());
                return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
            }));
    }

    public class DistanceJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float distance;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static IEnumerable<Collider2D> Colliders(int layerMask) =>
            Host.objects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Live(layerMask)).ToArray();

        /// <summary>The nearest collider on those layers whose box the ray crosses within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = direction / length;
            RaycastHit2D best = default;
            foreach (Collider2D c in Colliders(layerMask))
            {
                var (min, max) = c.Box();
                float near = 0, far = distance;
                if (Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
                    && (best.collider == null || near < best.distance))
                    best = new RaycastHit2D { collider = c, distance = near };
            }
            return best;
        }

        static bool Slab(float origin, float d, float min, float max, ref float near, ref float far)
        {
            if (MathF.Abs(d) < 1e-6f) return origin >= min && origin <= max;
            float t1 = (min - origin) / d, t2 = (max - origin) / d;
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
            return near <= far;
        }
    }
}
