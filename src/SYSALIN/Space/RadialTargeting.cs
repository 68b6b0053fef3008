/*
 * Finds every collider on the ship physics mask, triggers included, within radius of
 * targettingPosition and wraps them in a new TargetCollection.
 */
using SYSALIN.Ship.Object;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Space
{
    public class RadialTargeting : AbstractTargeting
    {
        public float radius;

        public override void FindAllTargets()
        {
            // A fresh array sized like the shared buffer caps the hits: any beyond its length are
            // dropped.
            var tempBuffer = new Collider[ShipPhysics.Instance.buffer.Length];
            var size = Physics.OverlapSphereNonAlloc(targettingPosition,
                radius,
                tempBuffer,
                ShipPhysics.Instance.mask,
                QueryTriggerInteraction.Collide);

            var result = new List<Collider>();
            for (int i = 0; i < size; i++)
            {
                result.Add(tempBuffer[i]);
            }
            TargetCollection = new TargetCollection(result);
        }
    }
}
