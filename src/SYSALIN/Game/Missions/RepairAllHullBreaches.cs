/*
 * Polled once per second. The objective is met when the HullDamageController found in the scene
 * reports every leak repaired and no breaches spawned. Markers point at each hull breach.
 */
using System.Collections.Generic;
using SYSALIN.Ship.Repair;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [System.Serializable]
    public class RepairAllHullBreaches : MissionBehaviour
    {
        public HullDamageController _hullDamageController;

        public override float UpdateInterval => 1f;

        #region MissionBehaviour

        public override void Run()
        {
            // Run must happen before any check or marker query, since both read this controller.
            _hullDamageController = UnityEngine.Object.FindObjectOfType<HullDamageController>();
        }

        public override void CheckCompletionState()
        {
            // Both conditions must hold. With all leaks repaired but breaches still spawned, the
            // objective stays unmet.
            bool isCurrentStateFulfilled = _hullDamageController.AreAllLeaksRepaired() && !_hullDamageController.HaveBreachesSpawned;

            if (IsMet && !isCurrentStateFulfilled)
            {
                Reset();
            }

            if (isCurrentStateFulfilled)
            {
                Evaluate();
            }
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach(var breach in _hullDamageController.HullBreaches){
                yield return breach.transform;
            }
        }

        #endregion
    }
}
