// Stand-in for Unity's physics: box colliders, the character controller, raycasts, triggers and layers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>The collider's box in its object's local frame.</summary>
        internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
        internal virtual Vector3 BoxSize { get { return Vector3.one; } }

        internal IEnumerable<Vector3> WorldCorners()
        {
            Vector3 c = BoxCenter, h = BoxSize * 0.5f;
            for (int i = 0; i < 8; i++)
                yield return transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 BoxCenter { get { return center; } }
        internal override Vector3 BoxSize { get { return size; } }
    }

    /// <summary>
    /// In this stub the controller is an upright box, radius*2 wide and height tall, in raycasts
    /// and trigger tests, unlike Unity, which uses a capsule.
    /// </summary>
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 BoxCenter { get { return center; } }
        internal override Vector3 BoxSize { get { return new Vector3(radius * 2, height, radius * 2); } }

        /// <summary>
        /// The motion is applied in full, with no collision, sliding or step handling, and nothing
        /// is returned, unlike Unity, which stops the move at colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        static IEnumerable<Collider> Colliders()
        {
            return Host.Live().OfType<Collider>().Where(c => c.enabled).ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            return Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hit, distance, layerMask);
        }

        /// <summary>The nearest hit within the distance on a collider whose layer is in the mask.
        /// A ray that starts inside a box does not hit it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            direction = direction.normalized;
            float best = distance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 o = c.transform.InverseTransformPoint(origin);
                Vector3 d = c.transform.InverseTransformPoint(origin + direction) - o;
                Vector3 min = c.BoxCenter - c.BoxSize * 0.5f, max = c.BoxCenter + c.BoxSize * 0.5f;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (Math.Abs(di) < 1e-9f) { miss = oi < lo || oi > hi; continue; }
                    float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || enter > exit || enter < 0 || enter > best) continue;
                best = enter;
                found = true;
                hit = new RaycastHit { point = origin + direction * enter, distance = enter, collider = c };
            }
            return found;
        }

        /// <summary>Sends OnTriggerEnter when a trigger's box first overlaps another collider's box,
        /// and OnTriggerExit when they part, to the scripts on both objects. One of the pair must
        /// be a character controller or have a rigidbody.</summary>
        internal static void UpdateTriggers(HashSet<Tuple<Collider, Collider>> touching)
        {
            List<Collider> all = Colliders().ToList();
            var moving = new HashSet<Collider>(all.Where(c => c is CharacterController || c.GetComponent<Rigidbody>() != null));
            var now = new HashSet<Tuple<Collider, Collider>>();
            foreach (Collider a in all)
                foreach (Collider b in all)
                    if (a.id < b.id && (a.isTrigger || b.isTrigger) && (moving.Contains(a) || moving.Contains(b)) && a.gameObject != b.gameObject && Overlap(a, b))
                        now.Add(Tuple.Create(a, b));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2, SendMessageOptions.DontRequireReceiver);
                pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1, SendMessageOptions.DontRequireReceiver);
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (!pair.Item1 || !pair.Item2 || !all.Contains(pair.Item1) || !all.Contains(pair.Item2)) continue;
                pair.Item1.gameObject.SendMessage("OnTriggerExit", pair.Item2, SendMessageOptions.DontRequireReceiver);
                pair.Item2.gameObject.SendMessage("OnTriggerExit", pair.Item1, SendMessageOptions.DontRequireReceiver);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Overlap(Collider a, Collider b)
        {
            // The world-aligned bounds of each box.
            var pa = a.WorldCorners().ToList();
            var pb = b.WorldCorners().ToList();
            // Rotated boxes are compared by their world-aligned bounds, so near a corner they can
            // count as overlapping where Unity, which tests the exact shapes, reports no contact.
            return pa.Max(p => p.x) >= pb.Min(p => p.x) && pb.Max(p => p.x) >= pa.Min(p => p.x)
                && pa.Max(p => p.y) >= pb.Min(p => p.y) && pb.Max(p => p.y) >= pa.Min(p => p.y)
                && pa.Max(p => p.z) >= pb.Min(p => p.z) && pb.Max(p => p.z) >= pa.Min(p => p.z);
        }
    }

    public static class LayerMask
    {
        static string[] layers;

        /// <summary>The index of the named layer in ProjectSettings/TagManager.asset, or -1.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layers == null)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
                // The layer names come from a text file beside the program, so a missing file
                // throws in this stub, unlike Unity, which holds the layer names itself.
                layers = File.ReadAllLines(file).SkipWhile(l => l.Trim() != "layers:").Skip(1)
                    .TakeWhile(l => l.TrimStart().StartsWith("-")).Select(l => l.Trim().Substring(1).Trim()).ToArray();
            }
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
        }
    }
}
