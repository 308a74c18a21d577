// Stand-in for Unity's physics, cut to what the game needs: every collider is a box (size 1 unless
// set) at its transform, sphere queries over enabled colliders of active objects, and trigger
// messages (Engine.cs) when a pair with a trigger starts to overlap; touching faces do not overlap.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] _layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Block" };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => Array.IndexOf(_layers, layerName);
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, reach = (size + other.size) * 0.5f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        internal float Distance(Vector3 point)
        {
            Vector3 d = point - transform.position;
            return new Vector3(Gap(d.x, size.x), Gap(d.y, size.y), Gap(d.z, size.z)).magnitude;
        }

        static float Gap(float d, float size) => Math.Max(Math.Abs(d) - size / 2, 0);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Engine.Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Distance(position) < radius).ToArray();

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            OverlapSphere(position, radius, layerMask).Length > 0;
    }
}
