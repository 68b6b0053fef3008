using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class VoidJumpInstanceData
    {
        /// <summary>
        /// How far the jump's charge has come, 0 to 1: from the jumper's impulse state while it
        /// charges, else from the jump state (1 once charged or beyond).
        /// </summary>
        public float ChargePercent
        {
            get
            {
                NpcImpulseJumper jumper = ImpulseJumper;
                StateType state = jumper != null ? jumper.state.stateType : JumpState;
                if (state == StateType.Charging)
                {
                    if (jumper == null || jumper.chargeDuration <= 0f)
                    {
                        return 0f;
                    }
                    return Mathf.Clamp01(1f - (jumper.state.NextStateEndTimeStamp - Time.time) / jumper.chargeDuration);
                }
                return state == StateType.Charged || state == StateType.InImpulse || state == StateType.Simulated ? 1f : 0f;
            }
        }
    }
}
