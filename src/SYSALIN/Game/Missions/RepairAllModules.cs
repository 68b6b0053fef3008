/*
 * Polled once per second. The objective is met when ModuleStateManager reports that no module
 * needs repair, and is reset if one later does. Run has nothing to prepare.
 */
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [System.Serializable]
    public class RepairAllModules : MissionBehaviour
    {
        public override float UpdateInterval => 1f;

        #region MissionBehaviour

        public override void Run()
        {

        }

        public override void CheckCompletionState()
        {
            bool isCurrentStateFulfilled = !ModuleStateManager.DoAnyModulesRequireRepair();

            if (IsMet && !isCurrentStateFulfilled)
            {
                Reset();
            }

            if (isCurrentStateFulfilled)
            {
                Evaluate();
            }
        }

        #endregion
    }
}
