/*
 * Attack behaviour that runs two actions each tick: one anchors the NPC to the target, the other
 * attacks it. Initialize creates any missing action and binds both to this behaviour.
 * TryActivateBehaviour accepts attack and aggressive-move commands and points both actions at one
 * target. The behaviour is complete once the attack action's target is gone or dead. Network sync
 * passes through both actions in a fixed order.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Photon.Pun;
using Sirenix.OdinInspector;
using Sirenix.Utilities;

namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class BehAnchorAttackTarget : BehAttack
    {
        public ActAnchorTarget anchorTargetAction;

        public ActAttack attackAction;

        /// <summary>
        /// Read from the attack action, so completion follows whatever target that action holds.
        /// </summary>
        public override OrbitObject Target
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return attackAction != null ? attackAction.Target : null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize( NpcAI ai )
        {
            base.Initialize(ai);
            // ??= keeps actions already assigned and creates one only when the field is null.
            anchorTargetAction ??= new ActAnchorTarget();
            anchorTargetAction.Initialize(ai, this);
            attackAction ??= new ActAttack();
            attackAction.Initialize(ai, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            anchorTargetAction.Tick();
            attackAction.Tick();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsCompleted()
        {
            return Target == null || Target.IsDead;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TryActivateBehaviour( BaseCommand command )
        {
            // The command's own target wins; the AI's current target is the fallback.
            OrbitObject target = command.data.target ?? ai.Target;
            if (target == null || !IsAttackCommand(command))
            {
                // Returning false lets evaluation go on to the next behaviour.
                return false;
            }
            anchorTargetAction.Target = target;
            attackAction.Target = target;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData( PhotonStream stream, PhotonMessageInfo info )
        {
            // ReadData reads in the same order: anchor first, then attack.
            anchorTargetAction.WriteData(stream, info);
            attackAction.WriteData(stream, info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData( PhotonStream stream, PhotonMessageInfo info )
        {
            anchorTargetAction.ReadData(stream, info);
            attackAction.ReadData(stream, info);
        }
    }
}
