/*
 * Keeps a set of stat modifiers on a target only while it is within EffectRange of this AI's
 * craft, and switches them on or off as the distance crosses that range. Tick ends the action at
 * once when there is no Target. Otherwise it stays Doing and uses the effectApplied flag to decide
 * each tick: it applies the mods when the target comes into range and removes them, keyed by this
 * action as the source, when the target leaves. OnActionEnd strips the mods unless
 * KeepsStatsAppliedAfterActionEnd is set, and the description methods let this action describe
 * itself as the modifier source.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Gameplay.Tags;
using Gameplay.Utilities;
using Opsive.Shared.Events;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class ActApplyStatMod : BaseAction, IDescriptiveModifierSource
    {
        /// <summary>
        /// Passed whole to ApplyModifiers with this action as the source, so a later Remove(this)
        /// takes them all off together.
        /// </summary>
        public List<StatMod> EffectMods;
        /// <summary>
        /// Compared inclusively, so a target exactly at EffectRange counts as in range.
        /// </summary>
        public float EffectRange;
        [NonSerialized] public OrbitObject Target;
        public bool KeepsStatsAppliedAfterActionEnd;

        /// <summary>
        /// True between an ApplyModifiers call and its matching Remove; it stops the mods being
        /// applied twice or removed when they are not on the target.
        /// </summary>
        public bool effectApplied;

        public bool EffectApplied
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => effectApplied;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            // With no target the action finishes here, before IsInRange would read
            // Target.Position.
            if (Target == null)
            {
                if (State != ActionState.Done)
                {
                    State = ActionState.Done;
                }

                return;
            }

            if (State != ActionState.Doing)
            {
                State = ActionState.Doing;
            }

            if (EffectApplied == false)
            {
                if (IsInRange() == false)
                {
                    return;
                }

                // The flag is set together with the apply, so the next out-of-range tick takes the
                // removal branch.
                effectApplied = true;
                Target.Stats.ApplyModifiers(EffectMods, this);
            }
            else
            {
                if (IsInRange() == true)
                {
                    return;
                }

                effectApplied = false;
                Target.Stats.Remove(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnActionEnd()
        {
            // Stats are removed only while they are on the target.
            if (EffectApplied == false)
            {
                return;
            }

            // With this flag set the mods stay on the target after the action ends, and
            // effectApplied stays true.
            if (KeepsStatsAppliedAfterActionEnd == true)
            {
                return;
            }

            if (Target == null)
            {
                return;
            }

            effectApplied = false;
            Target.Stats.Remove(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsDone()
        {
            return State == ActionState.Done;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            // Only the target and the state are cleared; effectApplied keeps its value.
            Target = default;
            State = ActionState.Idle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInRange()
        {
            // Distance is measured between the target's position and this AI's spacecraft physics
            // position.
            var distance = Vector3.Distance(Target.Position, ai.SpaceCraft.Physics.Position);
            return distance <= EffectRange;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHeader()
        {
            return "Periodically applies an effect.";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDescription()
        {
            // Returns null when there are no bullet entries, so callers get no description at all.
            var effectDescriptions = StatMod.GetBulletDescriptionList(EffectMods);
            if (effectDescriptions.Count == 0)
            {
                return null;
            }

            return "Periodically aplies the following effects during the action:\n" + effectDescriptions;
        }
    }
}
