using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Photon.Pun;
using Sirenix.OdinInspector;
using Sirenix.Utilities;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Attack behaviour that closes in on a target, applies stat mods to it, then orbits for a set
    /// time.
    /// </summary>
    [System.Serializable]
    public partial class BehDebuffApplier : BehAttack
    {
        public ActAnchorTarget anchorAction;

        public ActOrbitTarget orbitAction;

        public ActApplyStatMod statModAction;

        public ActTimer timerAction;
        
        /// <summary>
        /// Current step of Engaging, Applying or Orbiting; a byte enum, so it is cheap to sync.
        /// </summary>
        public EffectApplierStep activeStep;

        public List<StatMod> ChanneledEffectMods;

        /// <summary>
        /// Range that the channeled effect mods apply within.
        /// </summary>
        public float ChanneledEffectRange;

        /// <summary>
        /// in seconds
        /// </summary>
        public float OrbitingTime;

        /// <summary>
        /// When set, the behaviour finishes as soon as the debuff is applied, skipping the orbit
        /// step.
        /// </summary>
        public bool CompleteWhenDebuffApplied;
        /// <summary>
        /// When set, the applied stats stay on the target after the action ends.
        /// </summary>
        public bool KeepsStatsAppliedAfterActionEnd;

        public OrbitObject attackTarget;

        public override OrbitObject Target
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return attackTarget;
            }
        }
        
        public enum EffectApplierStep : byte
        {
            Engaging,
            Applying,
            Orbiting
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize( NpcAI ai )
        {
        }

        /// <summary>
        /// OnDestroy and OnDisable are the end points where stats applied by this behaviour can be
        /// taken off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDisable()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsCompleted()
        {
            return default;
        }

        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TryActivateBehaviour( BaseCommand command )
        {
            if (!IsAttackCommand(command))
            {
                return false;
            }
            attackTarget = command.data.target ?? ai.Target;
            return attackTarget != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData( PhotonStream stream, PhotonMessageInfo info )
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData( PhotonStream stream, PhotonMessageInfo info )
        {
        }
    }
}
