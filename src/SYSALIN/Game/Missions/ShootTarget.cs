using System;
using System.Linq;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Shoot down a target: completes once no object matching the target is left.
    /// </summary>
    [Serializable]
    public class ShootTarget : MissionBehaviour
    {
        [SerializeField] public Client.Utils.CsObjectReference target;

        public override void CheckCompletionState()
        {
            bool targetLeft = target != null && UnityEngine.Object.FindObjectsOfType<OrbitObject>()
                .Any(o => !o.IsDestroyed && target.IsInstanceOf((ResourceAssets.ISelfReferencingResourceAsset)o));
            if (Enabled && !targetLeft)
            {
                IsComplete = true;
            }
            base.CheckCompletionState();
        }
    }
}
