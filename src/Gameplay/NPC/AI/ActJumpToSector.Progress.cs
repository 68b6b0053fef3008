using SYSALIN.Space;
using UnityEngine;
using ImpulseStateType = SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.StateType;

namespace Gameplay.NPC.AI
{
    public partial class ActJumpToSector
    {
        /// <summary>
        /// Moves the craft's jump on by the frame's time: the charge fills at chargeSpeed, then
        /// the craft jumps (PhaseChanged tells the behaviour) and the jump runs at jumpSpeed;
        /// at its end the craft arrives in the target sector (at the preferred position, else a
        /// spawn point) and the jump is finished.
        /// </summary>
        public void AdvanceJump()
        {
            ImpulseJumping jumping = spaceCraft.ImpulseJumping;
            if (jumping.State == ImpulseJumping.StateType.Idle && CurrentJumpPhase == JumpPhase.Charging)
            {
                chargingProgress = jumpingProgress = 0f;
                jumping.ChangeState(ImpulseJumping.StateType.Charging);
            }
            if (jumping.State == ImpulseJumping.StateType.Charging)
            {
                chargingProgress = Mathf.Min(1f, chargingProgress + chargeSpeed * Time.deltaTime);
                SetJumpState(ImpulseStateType.Charging);
                if (!IsDoneCharging())
                    return;
                jumping.ChangeState(ImpulseJumping.StateType.Jumping);
                SetJumpState(ImpulseStateType.InImpulse);
                PhaseChanged?.Invoke(JoinedVoidJump);
            }
            else if (jumping.State == ImpulseJumping.StateType.Jumping)
            {
                jumpingProgress = Mathf.Min(1f, jumpingProgress + jumpSpeed * Time.deltaTime);
                if (!IsDoneJumping())
                    return;
                ArrivalPosition = ai.PreferredArrivalPositionOnDestination ?? TargetSector.RandomSpawnPoint;
                spaceCraft.SetSector(TargetSector, ArrivalPosition);
                jumping.ChangeState(ImpulseJumping.StateType.Arriving);
                jumping.ChangeState(ImpulseJumping.StateType.Finished);
            }
        }

        private void SetJumpState(ImpulseStateType state)
        {
            if (JoinedVoidJump != null)
            {
                JoinedVoidJump.JumpState = state;
                JoinedVoidJump.Charge = chargingProgress;
            }
        }
    }
}
