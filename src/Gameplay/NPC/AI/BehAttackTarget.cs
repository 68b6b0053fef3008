using System;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Flies at the commanded target and fires on it until it is gone.
    /// </summary>
    [Serializable]
    public class BehAttackTarget : BehAttack
    {
        public ActMoveToTarget approachAction;
        public ActAttack attackAction;

        /// <summary>
        /// The object attacked.
        /// </summary>
        public OrbitObject AttackTarget => attackAction != null ? attackAction.Target : null;

        public override OrbitObject Target => AttackTarget;

        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            approachAction = new ActMoveToTarget();
            approachAction.Initialize(ai, this);
            attackAction = new ActAttack();
            attackAction.Initialize(ai, this);
        }

        public override void Tick()
        {
            approachAction.Tick();
            attackAction.Tick();
        }

        /// <summary>
        /// Done once the target is gone or dead.
        /// </summary>
        public override bool IsCompleted()
        {
            return AttackTarget == null || AttackTarget.IsDead;
        }

        public override bool TryActivateBehaviour(BaseCommand command)
        {
            if (!IsAttackCommand(command))
                return false;
            // A command without a target keeps the AI's own target.
            OrbitObject target = command.data.target ?? ai.Target;
            approachAction.Target = target;
            attackAction.Target = target;
            return true;
        }

        public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            base.WriteData(stream, info);
            approachAction.WriteData(stream, info);
            attackAction.WriteData(stream, info);
        }

        public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            base.ReadData(stream, info);
            approachAction.ReadData(stream, info);
            attackAction.ReadData(stream, info);
        }
    }
}
