/*
 * Counts the Defect components under a referenced OrbitObject that are no longer active. The
 * objective is met once that count reaches repairsRequired, checked every ten seconds. Run
 * resolves the parent through defectParent and collects its child defects, passing each through
 * Validate with a message. Every check recounts from zero, so defects that become active again
 * lower the count.
 */
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using Gameplay.Defects;
using UnityEngine;

namespace SYSALIN.Game.Missions
{

    [System.Serializable]
    public class RepairDefects : MissionBehaviour
    {
        [SerializeField] public CsObjectReference defectParent;

        /// <summary>
        /// Number of inactive defects needed. Zero is met on the first check, since any count is at
        /// least zero.
        /// </summary>
        [SerializeField] public int repairsRequired;

        public int RepairsCompleted;

        public int RepairsRequired => repairsRequired;

        #region Internal

        // Internal
        public OrbitObject _parentOrbitObject;

        public Defect[] _defects;

        #endregion

        public override float UpdateInterval => 10f;

        #region MissionBehaviour

        public override void Run()
        {
            // Run must complete before CheckCompletionState or GetMarkerTargets, which both use
            // _defects.
            _parentOrbitObject = Validate(defectParent.GetObject<OrbitObject>(), "Invalid orbit object");
            _defects = Validate(_parentOrbitObject.GetComponentsInChildren<Defect>(), "No Defects to repair");

        }

        public override void CheckCompletionState()
        {
            bool isCurrentStateFulfilled = _defects == null || RepairsRequired == 0;

            // The count restarts each time, so it reflects the present state rather than a running
            // total.
            RepairsCompleted = 0;

            foreach (var defect in _defects)
            {
                if (!defect.IsActive)
                {
                    RepairsCompleted++;
                }
            }

            // Example: with five defects, three inactive and repairsRequired 3, the objective is
            // met. If one defect reactivates, the count falls to 2, and the met state is reset.
            isCurrentStateFulfilled = RepairsCompleted >= RepairsRequired;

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
            foreach(var defect in _defects){
                yield return defect.transform;
            }
        }

        #endregion
    }
}
