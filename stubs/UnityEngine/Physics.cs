// Stands in for the Unity engine: physics. Nothing is simulated: a rigidbody keeps what it is
// given, and a query tests the axis-aligned bounds of the active, enabled colliders. Whoever
// plays the engine's part sends OnTriggerEnter, OnCollisionEnter and the like.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every query rebuilds its candidates through Colliders: each active object whose layer is in
    /// the mask, and each enabled collider on it with its bounds at that moment. Cast grows the
    /// bounds by the radius and keeps ray hits within reach, and Closest picks the nearest of them
    /// for Raycast and Linecast.
    /// </summary>
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void MovePosition(Vector3 position)
        {
            // The move takes effect at once and moves the transform, where Unity applies
            // MovePosition at the next physics step.
            transform.position = position;
        }
    }

    public class Joint : Component
    {
    }

    public class FixedJoint : Joint
    {
    }

    /// <summary>A collider of no shape of its own: the unit cube of its transform.</summary>
    public class Collider : Component
    {
        bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set { enabledSelf = value; }
        }

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        public Bounds bounds => Shape();

        internal virtual Bounds Shape()
        {
            return Box(Vector3.zero, Vector3.one);
        }

        // The world bounds of a box of the transform.
        internal Bounds Box(Vector3 center, Vector3 size)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 e = Vector3.zero;
            foreach (Vector3 axis in new[] { Vector3.right * size.x, Vector3.up * size.y, Vector3.forward * size.z })
            {
                Vector3 w = transform.TransformVector(axis / 2f);
                e += new Vector3(Math.Abs(w.x), Math.Abs(w.y), Math.Abs(w.z));
            }
            return new Bounds(c, e * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds Shape()
        {
            return Box(center, size);
        }
    }

    /// <summary>A capsule along its transform's Y axis.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        internal override Bounds Shape()
        {
            return Box(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f));
        }
    }

    public class WheelCollider : Collider
    {
        public float steerAngle { get; set; }
    }

    public class Collision
    {
        /// <summary>The stand-in's own, for whoever sends OnCollisionEnter: the collision with
        /// that collider.</summary>
        public Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; }

        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public float distance { get; set; }

        public Collider collider { get; internal set; }

        public Rigidbody rigidbody => collider == null ? null : collider.attachedRigidbody;

        // The rigidbody's transform when the collider has one, else the collider's.
        public Transform transform => collider == null ? null : rigidbody != null ? rigidbody.transform : collider.transform;
    }

    public struct Ray
    {
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            dir = direction.normalized;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction
        {
            get { return dir; }
            set { dir = value.normalized; }
        }
    }

    public static class LayerMask
    {
        // Unity's built-in layers and the two that the scripts name (the vehicles' layers).
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "GunsCamera", "Camera" };

        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : Array.IndexOf(names, layerName);
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>
        /// The value is only kept: queries always read transforms as they are, so a move is seen at
        /// once whatever this holds.
        /// </summary>
        public static bool autoSyncTransforms { get; set; } = true;

        static IEnumerable<(Collider, Bounds)> Colliders(int layerMask, QueryTriggerInteraction query)
        {
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    // UseGlobal counts as Collide here, which matches Unity only under its default
                    // setting of queries hitting triggers.
                    if (c.enabled && !(c.isTrigger && query == QueryTriggerInteraction.Ignore))
                    {
                        yield return (c, c.bounds);
                    }
                }
            }
        }

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction query)
        {
            var hits = new List<RaycastHit>();
            var ray = new Ray(origin, direction);
            foreach ((Collider c, Bounds b) in Colliders(layerMask, query))
            {
                b.Expand(radius * 2f);
                if (b.IntersectRay(ray, out float distance) && distance <= maxDistance)
                {
                    // For a sphere cast the point is the sphere's centre where it first meets the
                    // grown bounds, not the contact on the collider's surface that Unity gives.
                    hits.Add(new RaycastHit { collider = c, distance = distance, point = origin + ray.direction * distance });
                }
            }
            return hits;
        }

        static bool Closest(List<RaycastHit> hits, out RaycastHit hitInfo)
        {
            hitInfo = default;
            foreach (RaycastHit h in hits)
            {
                if (hitInfo.collider == null || h.distance < hitInfo.distance)
                {
                    hitInfo = h;
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Closest(Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction), out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        /// <summary>Every hit, in no order.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Cast(origin, direction, 0f, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal).ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, 0f, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal).ToArray();
        }

        /// <summary>The capsule is taken as a sphere around its middle that holds both ends.</summary>
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            float half = Vector3.Distance(point1, point2) / 2f;
            return Cast((point1 + point2) * 0.5f, direction, radius + half, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal).ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach ((Collider c, Bounds b) in Colliders(-1, QueryTriggerInteraction.UseGlobal))
            {
                if (b.SqrDistance(position) <= radius * radius)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results)
        {
            return OverlapSphereNonAlloc(position, radius, results, -1, QueryTriggerInteraction.UseGlobal);
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            int count = 0;
            foreach ((Collider c, Bounds b) in Colliders(layerMask, queryTriggerInteraction))
            {
                if (count < results.Length && b.SqrDistance(position) <= radius * radius)
                {
                    results[count++] = c;
                }
            }
            return count;
        }

        /// <summary>Whether the box, turned by the orientation, meets a collider's bounds.</summary>
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layermask, QueryTriggerInteraction queryTriggerInteraction)
        {
            Vector3 e = Vector3.zero;
            foreach (Vector3 axis in new[] { Vector3.right * halfExtents.x, Vector3.up * halfExtents.y, Vector3.forward * halfExtents.z })
            {
                Vector3 w = orientation * axis;
                e += new Vector3(Math.Abs(w.x), Math.Abs(w.y), Math.Abs(w.z));
            }
            // The turned box is replaced by its own axis-aligned bounds, unlike Unity's exact
            // test: half extents (0.5, 0.5, 0.5) turned 45 degrees about Y give extents of about
            // 0.71 in X and Z.
            var box = new Bounds(center, e * 2f);
            foreach ((Collider c, Bounds b) in Colliders(layermask, queryTriggerInteraction))
            {
                if (b.Intersects(box))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
