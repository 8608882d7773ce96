// Stands in for the Unity engine (2D colliders and ray casts): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A 2D collider; ray casts test the point where the ray meets it against its shape in world space.</summary>
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        /// <summary>The world axis-aligned box around the collider's local shape.</summary>
        public Bounds bounds
        {
            get
            {
                var local = LocalBounds();
                var t = transform;
                var b = new Bounds(t.TransformPoint(local.min), Vector3.zero);
                b.Encapsulate(t.TransformPoint(local.max));
                b.Encapsulate(t.TransformPoint(new Vector3(local.min.x, local.max.y, 0f)));
                b.Encapsulate(t.TransformPoint(new Vector3(local.max.x, local.min.y, 0f)));
                return b;
            }
        }

        internal abstract Bounds LocalBounds();

        public virtual bool OverlapPoint(Vector2 point)
        {
            var b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Bounds LocalBounds() => new Bounds(offset, size);
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        internal override Bounds LocalBounds()
        {
            if (points.Length == 0) return new Bounds(offset, Vector3.zero);
            var b = new Bounds(points[0] + offset, Vector3.zero);
            foreach (var p in points) b.Encapsulate(p + offset);
            return b;
        }

        /// <summary>Even-odd test against the polygon, in local space.</summary>
        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 local = transform.InverseTransformPoint(point);
            local -= offset;
            var inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                if ((points[i].y > local.y) != (points[j].y > local.y) &&
                    local.x < (points[j].x - points[i].x) * (local.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
                    inside = !inside;
            }
            return inside;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        private static IEnumerable<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled);

        /// <summary>
        /// The nearest collider along the ray within distance. A zero direction tests the origin point
        /// alone; otherwise the ray is marched against each collider's world box, then its shape.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var dir = direction.normalized;
            var best = new RaycastHit2D();
            foreach (var c in Colliders())
            {
                var t = Enter(c, origin, dir, distance);
                if (!t.HasValue || (best.collider != null && t.Value >= best.distance)) continue;
                best = new RaycastHit2D { collider = c, distance = t.Value, point = origin + dir * t.Value };
            }
            return best;
        }

        private static float? Enter(Collider2D c, Vector2 origin, Vector2 dir, float maxDistance)
        {
            if (dir == Vector2.zero) return c.OverlapPoint(origin) ? 0f : null;
            var b = c.bounds;
            var tMin = 0f;
            var tMax = maxDistance;
            for (var axis = 0; axis < 2; axis++)
            {
                var o = origin[axis];
                var d = dir[axis];
                if (Math.Abs(d) < 1E-9f)
                {
                    if (o < b.min[axis] || o > b.max[axis]) return null;
                    continue;
                }
                var t1 = (b.min[axis] - o) / d;
                var t2 = (b.max[axis] - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return null;
            }
            return c is BoxCollider2D || c.OverlapPoint(origin + dir * tMin) ? tMin : null;
        }

        /// <summary>The first enabled collider whose shape contains the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point) => Colliders().FirstOrDefault(c => c.OverlapPoint(point));

        /// <summary>Where the 3D ray crosses each collider's z plane inside its shape; the nearest one.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray)
        {
            var best = new RaycastHit2D();
            foreach (var c in Colliders())
            {
                var z = c.transform.position.z;
                float t;
                if (Math.Abs(ray.direction.z) < 1E-9f)
                {
                    if (Math.Abs(ray.origin.z - z) > 1E-5f) continue;
                    t = 0f;
                }
                else
                {
                    t = (z - ray.origin.z) / ray.direction.z;
                }
                if (t < 0f || (best.collider != null && t >= best.distance)) continue;
                var p = ray.GetPoint(t);
                if (!c.OverlapPoint(p)) continue;
                best = new RaycastHit2D { collider = c, distance = t, point = p };
            }
            return best;
        }
    }
}
