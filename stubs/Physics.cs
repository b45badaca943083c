// Stand-in for the Unity engine's physics and camera (UnityEngine), not the game's code: rays cast against
// oriented boxes, and the camera's rays through the viewport.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 _origin, Vector3 _direction)
        {
            origin = _origin;
            direction = _direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
    }

    public abstract class Collider : Behaviour
    {
        internal abstract bool Raycast(Ray _ray, out RaycastHit _hit);
    }

    // A box of size around its transform, turned with it.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        // Where the ray enters the box; a ray that starts inside does not hit it.
        internal override bool Raycast(Ray _ray, out RaycastHit _hit)
        {
            _hit = new RaycastHit { collider = this, distance = float.NegativeInfinity };
            float exit = float.PositiveInfinity;
            Vector3 offset = _ray.origin - transform.position;
            Vector3[] axes = { transform.right, transform.up, transform.forward };
            float[] halves = { size.x * .5f, size.y * .5f, size.z * .5f };
            for (int i = 0; i < 3; ++i)
            {
                float o = Vector3.Dot(offset, axes[i]);
                float d = Vector3.Dot(_ray.direction, axes[i]);
                float t1 = (-halves[i] - o) / d;
                float t2 = (halves[i] - o) / d;
                if (Math.Min(t1, t2) > _hit.distance)
                {
                    _hit.distance = Math.Min(t1, t2);
                    _hit.normal = axes[i] * -Math.Sign(d);
                }
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            _hit.point = _ray.origin + _ray.direction * _hit.distance;
            return _hit.distance >= 0f && _hit.distance <= exit;
        }
    }

    public static class LayerMask
    {
        // The project's layers, by number.
        public static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "InteractionBlockers" };

        public static int GetMask(params string[] _names)
        {
            return _names.Where(Names.Contains).Sum(_name => 1 << Array.IndexOf(Names, _name));
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 _origin, Vector3 _direction, out RaycastHit _hit, float _maxDistance)
        {
            RaycastHit[] hits = RaycastAll(new Ray(_origin, _direction), _maxDistance, ~0);
            _hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Raycast(Ray _ray, float _maxDistance, int _layerMask)
        {
            return RaycastAll(_ray, _maxDistance, _layerMask).Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 _origin, Vector3 _direction, float _maxDistance)
        {
            return RaycastAll(new Ray(_origin, _direction), _maxDistance, ~0);
        }

        // Every enabled collider on an active object in the mask that the ray meets, nearest first.
        private static RaycastHit[] RaycastAll(Ray _ray, float _maxDistance, int _layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.s_world.OfType<Collider>())
            {
                if (c.enabled && c.gameObject.activeSelf && (_layerMask & 1 << c.gameObject.layer) != 0 && c.Raycast(_ray, out RaycastHit hit) && hit.distance <= _maxDistance)
                {
                    hits.Add(hit);
                }
            }
            return hits.OrderBy(_hit => _hit.distance).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get { return Object.s_world.OfType<Camera>().FirstOrDefault(_camera => _camera.enabled); }
        }

        // From the camera through a point of the view, (0, 0) its bottom left and (1, 1) its top right.
        public Ray ViewportPointToRay(Vector3 _point)
        {
            float height = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Ray(transform.position, transform.rotation * new Vector3((_point.x * 2f - 1f) * height * aspect, (_point.y * 2f - 1f) * height, 1f));
        }
    }
}
