// The engine's stand-in (UnityEngine): physics types. There is no physics simulation: colliders and bodies keep their
// state and a CharacterController moves its transform by the given motion. Ray casts and line casts hit the ground (an
// enabled TerrainCollider, as a flat plane at its transform's y) and the other enabled colliders of active objects (as
// their bounds box: a capsule, sphere, box or mesh collider, or a character controller), on a layer in the cast's mask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }

    public struct RaycastHit
    {
        public Vector3 point, normal, barycentricCoordinate;
        public float distance;
        public Vector2 textureCoord;
        public int triangleIndex;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }
    public struct RaycastHit2D
    {
        public Vector2 point, normal;
        public float distance, fraction;
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class PhysicMaterial : Object { public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness; }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public PhysicMaterial material, sharedMaterial;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>
        /// A zero-size box at the transform's position, which BoxHit never hits, while Unity gives
        /// the world box around the collider's shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        /// <summary>
        /// Always a miss, while Unity tests the ray against this collider's shape.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        /// <summary>
        /// The box is scaled by lossyScale but not rotated, so a rotated collider keeps an
        /// axis-aligned box of its unrotated size, while Unity's bounds enclose the rotated shape.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f;
        /// <summary>
        /// Each axis is scaled by its own lossyScale component, while Unity scales a sphere's
        /// radius by the largest component.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(Vector3.one * (2f * radius), transform.lossyScale)); } }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1;
        public override Bounds bounds { get { return CapsuleBounds(this, center, radius, height, direction); } }
        /// <summary>The box around a capsule of the given radius and height along axis direction (0 x, 1 y, 2 z).</summary>
        internal static Bounds CapsuleBounds(Component c, Vector3 center, float radius, float height, int direction)
        {
            Vector3 size = Vector3.one * (2f * radius);
            size[direction] = Mathf.Max(height, 2f * radius);
            return new Bounds(c.transform.TransformPoint(center), Vector3.Scale(size, c.transform.lossyScale));
        }
    }
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh; public bool convex, smoothSphereCollisions;
        public override Bounds bounds { get { return sharedMesh == null ? base.bounds : new Bounds(transform.TransformPoint(sharedMesh.bounds.center), Vector3.Scale(sharedMesh.bounds.size, transform.lossyScale)); } }
    }
    public class TerrainCollider : Collider { }
    public class WheelCollider : Collider { public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, steerAngle; }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
        public Vector3 center;
        public bool detectCollisions = true;
        public override Bounds bounds { get { return CapsuleCollider.CapsuleBounds(this, center, radius, height, 1); } }
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        /// <summary>Moves the transform; the controller collides with nothing, so a downward part is dropped
        /// (it stands on the ground it is at).</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // A flat move (y of 0) also counts as grounded here, while Unity reports grounded only
            // when the last move touched something below.
            isGrounded = motion.y <= 0f;
            if (motion.y < 0f) motion.y = 0f;
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            return collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
        /// <summary>
        /// Unity ignores speed.y and applies gravity, while here an upward speed.y moves the
        /// transform up.
        /// </summary>
        public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); isGrounded = true; return true; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass, inertiaTensor;
        public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f, sleepVelocity, sleepAngularVelocity;
        public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        /// <summary>
        /// The force and torque methods change nothing, and nothing moves the transform by
        /// velocity, while Unity's simulation changes the body's velocity and position.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddForce(float x, float y, float z) { }
        public void AddRelativeForce(Vector3 force) { }
        public void AddTorque(Vector3 torque) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
        public void Sleep() { }
        public void WakeUp() { }
        /// <summary>
        /// Never asleep, while Unity puts slow bodies to sleep.
        /// </summary>
        public bool IsSleeping() { return false; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        /// <summary>
        /// Always false, while Unity tests the point against the collider's shape.
        /// </summary>
        public bool OverlapPoint(Vector2 point) { return false; }
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; public Vector2 center { get { return offset; } set { offset = value; } } }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class PolygonCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }
    public class Rigidbody2D : Component { public Vector2 velocity; public float mass = 1f, gravityScale = 1f, angularVelocity; public bool isKinematic, fixedAngle; }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(origin, direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(origin, direction, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(origin, direction, out h, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            List<RaycastHit> hits = Hits(origin, direction, distance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }
        public static bool Raycast(Ray ray) { return Raycast(ray.origin, ray.direction); }
        public static bool Raycast(Ray ray, float distance) { return Raycast(ray.origin, ray.direction, distance); }
        public static bool Raycast(Ray ray, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, distance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray.origin, ray.direction, distance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return RaycastAll(ray.origin, ray.direction, distance, layerMask); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Hits(origin, direction, distance, layerMask).ToArray(); }
        public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit h; return Linecast(start, end, out h, DefaultRaycastLayers); }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { RaycastHit h; return Linecast(start, end, out h, layerMask); }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, DefaultRaycastLayers); }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask); }

        /// <summary>The hits along a ray, nearest first, of the colliders on a layer in the mask: each enabled
        /// TerrainCollider is a flat plane at its transform's y, each other enabled collider its bounds box.</summary>
        static List<RaycastHit> Hits(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Object o in EngineLoop.FindObjects(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit h = new RaycastHit();
                float t;
                if (c is TerrainCollider)
                {
                    if (dir.y == 0f) continue;
                    t = (c.transform.position.y - origin.y) / dir.y;
                    h.normal = Vector3.up;
                }
                else if (!BoxHit(c.bounds, origin, dir, out t, out h.normal)) continue;
                if (t < 0f || t > distance) continue;
                h.point = origin + dir * t;
                h.distance = t;
                h.collider = c;
                hits.Add(h);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        /// <summary>Where a ray from origin (outside the box) enters a box of some size: the slab test.</summary>
        static bool BoxHit(Bounds b, Vector3 origin, Vector3 dir, out float t, out Vector3 normal)
        {
            t = 0f;
            normal = Vector3.zero;
            if (b.size == Vector3.zero) return false;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector3 min = b.min, max = b.max;
            for (int i = 0; i < 3; i++)
            {
                if (dir[i] == 0f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near) { near = t1; normal = Vector3.zero; normal[i] = dir[i] > 0f ? -1f : 1f; }
                far = Mathf.Min(far, t2);
            }
            if (near > far || far < 0f || near < 0f) return false;
            t = near;
            return true;
        }
        /// <summary>
        /// The sphere casts, overlap queries and CheckSphere below always miss or find nothing,
        /// while Unity tests them against the scene's colliders.
        /// </summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
        public static bool CheckSphere(Vector3 position, float radius) { return false; }
        /// <summary>
        /// Ignored, while Unity stops contacts between these colliders or layers.
        /// </summary>
        public static void IgnoreCollision(Collider a, Collider b) { }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
        public static void IgnoreLayerCollision(int layer1, int layer2) { }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
    }
    /// <summary>
    /// Each 2D query here misses or finds nothing, while Unity tests it against the scene's 2D
    /// colliders.
    /// </summary>
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return new RaycastHit2D(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D(); }
        public static Collider2D OverlapPoint(Vector2 point) { return null; }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return null; }
        public static Collider2D[] OverlapPointAll(Vector2 point) { return new Collider2D[0]; }
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask) { return new Collider2D[0]; }
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask) { return new RaycastHit2D(); }
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance, int layerMask) { return new RaycastHit2D[0]; }
    }
}
