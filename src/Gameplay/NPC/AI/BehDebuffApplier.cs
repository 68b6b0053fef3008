/*
 * Attack behaviour that moves through three steps. Engaging closes in on the target with the
 * anchor action; Applying ticks the stat mod action until its effect lands; Orbiting keeps that
 * effect ticking, circles the target and runs a timer for OrbitingTime. Initialize copies the
 * range, mods and keep-stats flag into the actions, so those settings must be set before it runs.
 * The behaviour completes when the target is missing or dead, at once when the effect lands if
 * CompleteWhenDebuffApplied is set, or else when the orbit timer ends. Only the current step is
 * sent over the network.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Photon.Pun;
using Sirenix.OdinInspector;
using Sirenix.Utilities;

namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public partial class BehDebuffApplier : BehAttack
    {
        public ActAnchorTarget anchorAction;

        public ActOrbitTarget orbitAction;

        public ActApplyStatMod statModAction;

        public ActTimer timerAction;
        
        /// <summary>
        /// The only state that crosses the network; OnDisable sets it back to Engaging.
        /// </summary>
        public EffectApplierStep activeStep;

        /// <summary>
        /// Passed to the stat mod action by reference at Initialize.
        /// </summary>
        public List<StatMod> ChanneledEffectMods;

        /// <summary>
        /// Given to both the anchor action as its reach distance and the stat mod action as its
        /// effect range.
        /// </summary>
        public float ChanneledEffectRange;

        /// <summary>
        /// in seconds
        /// </summary>
        public float OrbitingTime;

        /// <summary>
        /// When set, the orbiting step is cut short as soon as the effect lands.
        /// </summary>
        public bool CompleteWhenDebuffApplied;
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
        
        /// <summary>
        /// Byte-sized so WriteData can send it as a single byte.
        /// </summary>
        public enum EffectApplierStep : byte
        {
            Engaging,
            Applying,
            Orbiting
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize( NpcAI ai )
        {
            base.Initialize(ai);
            anchorAction ??= new ActAnchorTarget();
            anchorAction.Initialize(ai, this);
            anchorAction.DoneWhenReachedDestination = true;
            anchorAction.ReachDistance = ChanneledEffectRange;
            orbitAction ??= new ActOrbitTarget();
            orbitAction.Initialize(ai, this);
            statModAction ??= new ActApplyStatMod();
            statModAction.EffectMods = ChanneledEffectMods;
            statModAction.EffectRange = ChanneledEffectRange;
            statModAction.KeepsStatsAppliedAfterActionEnd = KeepsStatsAppliedAfterActionEnd;
            statModAction.Initialize(ai, this);
            timerAction ??= new ActTimer();
            // The orbit time becomes the timer's length.
            timerAction.IdleTime = OrbitingTime;
            timerAction.Initialize(ai, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            // Null-conditional because the action exists only after Initialize.
            statModAction?.OnActionEnd();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDisable()
        {
            statModAction?.OnActionEnd();
            // Starts the next activation from the approach.
            activeStep = EffectApplierStep.Engaging;
        }

        /// <summary>
        /// Closes in until the target is within the effect's range, applies the effect, then
        /// orbits the target for OrbitingTime while the effect keeps to its range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            switch (activeStep)
            {
                case EffectApplierStep.Engaging:
                    // Set again on every tick, so a change of attackTarget takes effect at once.
                    anchorAction.Target = attackTarget;
                    anchorAction.Tick();
                    if (anchorAction.IsDone())
                    {
                        // The stat mod target is set only here, at the moment the step switches.
                        statModAction.Target = attackTarget;
                        activeStep = EffectApplierStep.Applying;
                    }
                    break;
                case EffectApplierStep.Applying:
                    statModAction.Tick();
                    if (statModAction.EffectApplied)
                    {
                        // The timer is reset on entering Orbiting, so OrbitingTime counts from
                        // when the effect landed.
                        timerAction.Reset();
                        activeStep = EffectApplierStep.Orbiting;
                    }
                    break;
                case EffectApplierStep.Orbiting:
                    statModAction.Tick();
                    orbitAction.ExecuteBehaviour(attackTarget);
                    timerAction.Tick();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsCompleted()
        {
            if (attackTarget == null || attackTarget.IsDead)
            {
                return true;
            }

            if (CompleteWhenDebuffApplied && statModAction.EffectApplied)
            {
                return true;
            }

            // The timer only ticks in Orbiting, so its done state is consulted only in that step.
            return activeStep == EffectApplierStep.Orbiting && timerAction.IsDone();
        }

        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TryActivateBehaviour( BaseCommand command )
        {
            if (!IsAttackCommand(command))
            {
                return false;
            }
            // For an attack command this overwrites attackTarget even when both sources are null;
            // the result is then false.
            attackTarget = command.data.target ?? ai.Target;
            return attackTarget != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData( PhotonStream stream, PhotonMessageInfo info )
        {
            stream.SendNext((byte)activeStep);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData( PhotonStream stream, PhotonMessageInfo info )
        {
            // Remote copies get the step only; target and timer state stay as they are on that
            // client.
            activeStep = (EffectApplierStep)(byte)stream.ReceiveNext();
        }
    }
}
