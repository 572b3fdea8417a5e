// Engine stand-in, not Unity: box colliders as axis-aligned boxes at their transform's world
// position, and a ray cast against them. Host.cs sends the trigger messages.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// The box uses only the transform's world position here, ignoring its rotation and scale,
        /// unlike Unity, whose BoxCollider turns and scales with the transform.
        /// </summary>
        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;

        internal bool Overlaps(BoxCollider o) =>
            min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest box on the mask's layers within maxDistance of the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject o in Host.objects)
            {
                BoxCollider box = o.GetComponent<BoxCollider>();
                if (box == null || !o.activeInHierarchy || (layerMask & (1 << o.layer)) == 0) continue;
                float near = 0f, far = maxDistance;
                float[] from = { origin.x, origin.y, origin.z }, dir = { direction.x, direction.y, direction.z };
                float[] lo = { box.min.x, box.min.y, box.min.z }, hi = { box.max.x, box.max.y, box.max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (dir[i] == 0f)
                    {
                        if (from[i] < lo[i] || from[i] > hi[i]) far = -1f;
                        continue;
                    }
                    float t1 = (lo[i] - from[i]) / dir[i], t2 = (hi[i] - from[i]) / dir[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                // Near starts at 0, so a ray whose origin is inside a box hits it at distance 0 in
                // this stub, unlike Unity, which does not detect a collider containing the ray's
                // origin.
                if (near <= far && near < hitInfo.distance) hitInfo.distance = near;
            }
            return hitInfo.distance != float.MaxValue;
        }
    }
}
