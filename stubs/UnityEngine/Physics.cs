// Stand-in for the engine: physics on sphere colliders at their objects' world positions, only while active.
// A line or ray that starts inside a collider does not hit it; casts pass through triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Transform transform;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The first collider on the segment from start to end.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            Vector3 line = end - start;
            // The mask ~0 takes in every layer, while Unity's Linecast by default leaves out the
            // Ignore Raycast layer.
            RaycastHit[] hits = RaycastAll(start, line, line.magnitude, ~0);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            var hits = new List<RaycastHit>();
            // Triggers are always skipped in this stub, while Unity's casts hit triggers by
            // default, as Physics.queriesHitTriggers starts out true.
            foreach (Collider collider in Colliders(layerMask).Where(c => !c.isTrigger))
            {
                Vector3 toCentre = collider.transform.position - origin;
                float along = toCentre.x * dir.x + toCentre.y * dir.y + toCentre.z * dir.z;
                float missSqr = toCentre.sqrMagnitude - along * along;
                float radiusSqr = collider.radius * collider.radius;
                if (toCentre.sqrMagnitude < radiusSqr || along < 0 || missSqr > radiusSqr)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(radiusSqr - missSqr);
                if (distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { point = origin + dir * distance, distance = distance, transform = collider.transform, collider = collider });
                }
            }
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c => (c.transform.position - position).magnitude < radius + c.radius).ToArray();
        }

        private static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<Collider>());
        }
    }
}
