// Stand-in for the Unity engine, not the engine: box colliders and the queries the scripts make.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        /// <summary>
        /// An axis-aligned box at the position that ignores rotation and fails for any collider
        /// that is not a BoxCollider, unlike Unity's world bounds, which follow rotation.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, ((BoxCollider)this).size);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        // Touching counts.
        public bool Intersects(Bounds b)
        {
            Vector3 d = center - b.center, e = extents + b.extents;
            return MathF.Abs(d.x) <= e.x && MathF.Abs(d.y) <= e.y && MathF.Abs(d.z) <= e.z;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity, isKinematic;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;

        /// <summary>
        /// The move happens at once, unlike Unity, which applies it in the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true for good, unlike Unity, where it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Sweep(ray.origin, new Vector3(), ray.direction, float.PositiveInfinity, out hitInfo);

        // Sweeps the capsule's bounding box.
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            Vector3 half = (point1 - point2) * 0.5f;
            Vector3 extents = new Vector3(MathF.Abs(half.x) + radius, MathF.Abs(half.y) + radius, MathF.Abs(half.z) + radius);
            return Sweep((point1 + point2) * 0.5f, extents, direction, maxDistance, out hitInfo);
        }

        // The stand-in solves no contacts, so there is nothing to ignore.
        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
        }

        // The nearest collider of an active object that the box enters; one it overlaps at the start
        // is not hit, as in the engine.
        static bool Sweep(Vector3 center, Vector3 extents, Vector3 direction, float maxDistance, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider collider in GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Collider>())
            {
                Bounds b = collider.bounds;
                float t = Entry(b.center, b.extents + extents, center, direction);
                if (t > 0f && t <= nearest)
                {
                    nearest = t;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }

        static float Entry(Vector3 center, Vector3 extents, Vector3 origin, Vector3 direction)
        {
            float enter = 0f, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0f)
                {
                    if (MathF.Abs(origin[i] - center[i]) > extents[i])
                        return float.PositiveInfinity;
                    continue;
                }
                float t1 = (center[i] - extents[i] - origin[i]) / direction[i];
                float t2 = (center[i] + extents[i] - origin[i]) / direction[i];
                enter = MathF.Max(enter, MathF.Min(t1, t2));
                exit = MathF.Min(exit, MathF.Max(t1, t2));
            }
            return enter <= exit ? enter : float.PositiveInfinity;
        }
    }
}
