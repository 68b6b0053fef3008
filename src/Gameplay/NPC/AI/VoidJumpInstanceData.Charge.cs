using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class VoidJumpInstanceData
    {
        /// <summary>
        /// The charge, 0 to 1, of a jump that no impulse jumper makes (an NPC's own jump, which its
        /// jump action charges).
        /// </summary>
        public float Charge;

        /// <summary>
        /// How far the jump's charge has come, 0 to 1: from the jumper's impulse state (the jump's
        /// own charge without a jumper) while it charges, else from the jump state (1 once charged
        /// or beyond).
        /// </summary>
        public float ChargePercent
        {
            get
            {
                NpcImpulseJumper jumper = ImpulseJumper;
                StateType state = jumper != null ? jumper.state.stateType : JumpState;
                if (state == StateType.Charging)
                {
                    if (jumper == null)
                    {
                        return Charge;
                    }
                    if (jumper.chargeDuration <= 0f)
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
