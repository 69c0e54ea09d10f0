// Stand-in for the Unity engine: orthographic cameras, rays, layer masks, 2D box colliders with
// point casts and trigger messages, and the 3D cast that NGUI's colliders would answer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        /// <summary>Screen pixels from the bottom left; the screen's height spans twice the size.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit,
                               centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool Contains(Vector2 point) { return false; }
        internal virtual bool Overlaps(Collider2D other) { return false; }

        internal bool Live { get { return isEnabled && owner.activeInHierarchy; } }
    }

    /// <summary>Axis-aligned: the object's rotation is not taken into account.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        Vector2 Min { get { return (Vector2)transform.position + offset - Half; } }
        Vector2 Max { get { return (Vector2)transform.position + offset + Half; } }
        Vector2 Half
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(System.Math.Abs(size.x * scale.x) / 2f, System.Math.Abs(size.y * scale.y) / 2f);
            }
        }

        internal override bool Contains(Vector2 point)
        {
            return point.x >= Min.x && point.x <= Max.x && point.y >= Min.y && point.y <= Max.y;
        }

        internal override bool Overlaps(Collider2D other)
        {
            var box = other as BoxCollider2D;
            return box != null && Min.x <= box.Max.x && box.Min.x <= Max.x && Min.y <= box.Max.y && box.Min.y <= Max.y;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The first active collider on a masked layer under the origin. The scripts cast along the
        /// camera's z, which is no 2D direction, and Unity answers that as a point test.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D hit = Object.FindObjectsOfType<Collider2D>()
                .FirstOrDefault(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Contains(origin));
            return new RaycastHit2D { collider = hit };
        }

        /// <summary>OnTriggerEnter2D to the scripts of both objects when two colliders begin to overlap.</summary>
        internal static void Step(List<GameObject> objects)
        {
            List<Collider2D> colliders = objects.SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.Live).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Tell(a, b);
                    Tell(b, a);
                }
            }
            touching = now;
        }

        static void Tell(Collider2D self, Collider2D other)
        {
            if (!self.Live) return;
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(m, "OnTriggerEnter2D", other);
            }
        }
    }

    public static class Physics
    {
        /// <summary>NGUI's 3D colliders are not modelled, so nothing is ever hit.</summary>
        public static bool Raycast(Ray ray, float distance, int layerMask) { return false; }
    }
}
