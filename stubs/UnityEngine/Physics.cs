// Stand-in for the Unity engine's physics: box, sphere and character-controller colliders with
// world bounds, ray and overlap tests against them, OnTriggerEnter/Exit when a moving collider (one
// with a CharacterController or Rigidbody) starts or stops overlapping a trigger, and
// CharacterController.Move without collision response. No rigid-body dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        static readonly List<Collider> all = new List<Collider>();
        internal readonly HashSet<Collider> touching = new HashSet<Collider>();
        bool enabledValue = true;
        public Collider() { all.Add(this); }
        public bool enabled { get => enabledValue; set => enabledValue = value; }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public Material sharedMaterial { get; set; }
        internal bool Live => !destroyed && enabledValue && gameObject != null && gameObject.inScene && gameObject.activeInHierarchy;
        internal virtual Bounds LocalBounds => new Bounds(Vector3.zero, Vector3.one);
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds;
                Vector3 c = transform.TransformPoint(local.center);
                Vector3 s = Vector3.Scale(local.size, Abs(transform.lossyScale));
                return new Bounds(c, s);
            }
        }
        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            if (!bounds.IntersectRay(ray, out float d) || d > maxDistance) return false;
            hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
            return true;
        }
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);

        internal static IEnumerable<Collider> Live_All() => all.Where(c => c.Live).ToArray();

        /// <summary>Trigger messages for overlaps that began or ended this frame.</summary>
        internal static void StepTriggers()
        {
            all.RemoveAll(c => c.destroyed);
            Collider[] live = all.Where(c => c.Live).ToArray();
            foreach (Collider mover in live)
            {
                if (!(mover is CharacterController) && mover.GetComponentInParent<Rigidbody>() == null) continue;
                Bounds mb = mover.bounds;
                foreach (Collider other in live)
                {
                    if (other == mover || other.transform.root == mover.transform.root) continue;
                    if (!mover.isTrigger && !other.isTrigger) continue;
                    bool overlap = mb.Intersects(other.bounds);
                    if (overlap && mover.touching.Add(other)) { Message(mover, "OnTriggerEnter", other); Message(other, "OnTriggerEnter", mover); }
                    else if (!overlap && mover.touching.Remove(other)) { Message(mover, "OnTriggerExit", other); Message(other, "OnTriggerExit", mover); }
                }
            }
            foreach (Collider c in all)
                foreach (Collider gone in c.touching.Where(t => !t.Live).ToArray())
                {
                    c.touching.Remove(gone);
                    if (c.Live) Message(c, "OnTriggerExit", gone);
                }
        }

        static void Message(Collider target, string message, Collider other)
        {
            if (!target.Live) return;
            foreach (Component comp in target.gameObject.components.ToArray())
                if (comp is MonoBehaviour mb && mb.enabled && !mb.destroyed) Engine.Invoke(mb, message, other, out _);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBounds => new Bounds(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds LocalBounds => new Bounds(center, Vector3.one * radius * 2f);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal override Bounds LocalBounds => new Bounds(center, new Vector3(radius * 2f, height, radius * 2f));
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        internal override Bounds LocalBounds => sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>Moves its transform by the offset asked for; grounded when it stands on a non-trigger collider.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public bool detectCollisions { get; set; } = true;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        internal override Bounds LocalBounds => new Bounds(center, new Vector3(radius * 2f, height, radius * 2f));

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            Bounds b = bounds;
            var feet = new Ray(b.center, Vector3.down);
            isGrounded = motion.y <= 0f && Physics.Raycast(feet, out _, b.extents.y + skinWidth + 0.01f, ~0, this);
            collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
            return collisionFlags;
        }
        public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return isGrounded; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public void AddForce(Vector3 force) { }
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Ground", "Obstacle", "Enemy" };
        public int value { get; set; }
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
    }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        internal static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask, Collider ignore)
        {
            hit = default;
            float best = float.MaxValue;
            bool found = false;
            foreach (Collider c in Collider.Live_All())
            {
                if (c == ignore || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && h.distance < best) { best = h.distance; hit = h; found = true; }
            }
            return found;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(ray, out hitInfo, maxDistance, layerMask, null);
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(ray, out _, maxDistance, layerMask, null);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, null);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask, null);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Collider.Live_All())
                if (!c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
            return hits.ToArray();
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
            => Collider.Live_All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.SqrDistance(position) <= radius * radius).ToArray();
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layerMask = ~0)
            => Collider.Live_All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.Intersects(new Bounds(center, halfExtents * 2f))).ToArray();
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { }
    }
}
