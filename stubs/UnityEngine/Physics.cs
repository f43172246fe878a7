// Stand-in for UnityEngine's colliders, layers, Physics.CapsuleCast and Camera: a capsule swept
// along its axis against the active sphere and box colliders, and a perspective camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool _enabled = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        /// <summary>Distance along the ray to a collider grown by radius, or -1.</summary>
        internal virtual float Cast(Ray ray, float radius) { return -1; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Cast(Ray ray, float extra)
        {
            var s = transform.lossyScale;
            var r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))) + extra;
            var oc = ray.origin - transform.position;
            var b = Vector3.Dot(oc, ray.direction);
            var d = b * b - (Vector3.Dot(oc, oc) - r * r);
            if (d < 0) return -1;
            var t = -b - (float)Math.Sqrt(d);
            return t >= 0 ? t : -1;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override float Cast(Ray ray, float extra)
        {
            // Slab test in the box's own axes, each half extent grown by the radius.
            var inv = Quaternion.Inverse(transform.rotation);
            var o = inv * (ray.origin - transform.position);
            var d = inv * ray.direction;
            var half = Vector3.Scale(size, transform.lossyScale) / 2;
            float near = float.MinValue, far = float.MaxValue;
            var os = new[] { o.x, o.y, o.z };
            var ds = new[] { d.x, d.y, d.z };
            var hs = new[] { Math.Abs(half.x) + extra, Math.Abs(half.y) + extra, Math.Abs(half.z) + extra };
            for (var i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9)
                {
                    if (Math.Abs(os[i]) > hs[i]) return -1;
                    continue;
                }
                var t1 = (-hs[i] - os[i]) / ds[i];
                var t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }
    }

    [Serializable]
    public struct LayerMask
    {
        private static readonly List<string> Names = new List<string> { "Default" };
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>Layer numbers are given out by name on first use.</summary>
        public static int NameToLayer(string layerName)
        {
            // A name not yet known gets the next free number here, whereas Unity's NameToLayer
            // returns -1 for a layer that is not defined.
            if (!Names.Contains(layerName)) Names.Add(layerName);
            return Names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            var mask = 0;
            foreach (var n in layerNames) mask |= 1 << NameToLayer(n);
            return mask;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Sweeps the capsule from point1 to point2 along direction; its axis lies along the
        /// direction, so the sweep is a ray from point2 with the capsule's radius. Nearest hit wins.
        /// </summary>
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            // point1 is ignored: a sphere of the radius is swept from point2, unlike Unity's
            // CapsuleCast, which sweeps the whole capsule between both end centres.
            var ray = new Ray(point2, direction);
            foreach (var c in Engine.Colliders)
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var t = c.Cast(ray, radius);
                if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = t };
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public bool orthographic;
        public float orthographicSize = 5;

        private Vector3 Local(float x, float y)
        {
            var tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var aspect = (float)Screen.width / Screen.height;
            return new Vector3((2 * x / Screen.width - 1) * tan * aspect, (2 * y / Screen.height - 1) * tan, 1);
        }

        /// <summary>
        /// Neither orthographic nor orthographicSize is read, so the ray is always perspective,
        /// unlike Unity, which casts parallel rays from an orthographic camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var dir = transform.rotation * Local(pos.x, pos.y);
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }

        public Vector3 ScreenToWorldPoint(Vector3 pos)
        {
            return transform.position + transform.rotation * Local(pos.x, pos.y) * pos.z;
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            var tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var aspect = (float)Screen.width / Screen.height;
            return new Vector3((l.x / l.z / (tan * aspect) + 1) / 2 * Screen.width, (l.y / l.z / tan + 1) / 2 * Screen.height, l.z);
        }
    }
}
