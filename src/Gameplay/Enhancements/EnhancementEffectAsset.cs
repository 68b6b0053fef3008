/*
 * Asset describing what an enhancement does: which stat modifiers apply in each state, tiered by
 * activation grade, and how long activation, cooldown and failure last, with random jitter.
 * Enhancement calls SelectModifiers on transitions and the jittered-duration methods when it sets
 * timers. GetSuccessIndexOfGrade serves both modifier selection and tier display. Selecting a
 * success tier records its modifiers so that Inactive and Cooldown can hand back a copy later;
 * this cache lives on the asset and is shared by every user of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Tags;
using Gameplay.Utilities;
using Code.Utilities.Attributes;
using Gameplay.Enhancements.AuxiliaryPowerManagement;
using UnityEngine;
using Grade = Gameplay.Enhancements.EnhancementGrade;

namespace Gameplay.Enhancements
{
    public partial class EnhancementEffectAsset : ScriptableObject
    {
        /// <summary>
        /// One success tier: the grade it covers and the modifiers applied at that tier.
        /// </summary>
        [Serializable]
        public class Effect
        {
            public  EnhancementGrade grade;
            public  List<StatMod> Modifiers;
        }

        [BoolToggleButtons("Applied when Inactive", "Applied when Active")]
        public bool InvertedEffectApplication;
        
        
        [SerializeField]
        public List<StatMod> FailedModifiers;
        public Effect[]      SuccessfulEffects;

        public bool CanStartActive;
        [Range(0f, 1f)]
        public float StartActiveChance;
        public float ActiveDuration;
        public float ActiveDurationJitter;
        public float CooldownDuration;
        public float CooldownDurationJitter;
        public float FailureDuration;
        public float FailureDurationJitter;

        public IReadOnlyCollection<StatMod> LastActiveStatModsCache { get; private set; }

        public int LastActiveStatModIndex;

        /// <summary>
        /// When the jitter is not smaller than the duration, a jittered value can reach zero or
        /// below. GetJitteredDuration has no floor, so 5 plus or minus 8 ranges from -3 to 13.
        /// </summary>
        public bool IsEffectJitterSmallerThanDuration()
        {
            return ActiveDurationJitter < ActiveDuration;
        }

        public bool IsCooldownJitterSmallerThanDuration()
        {
            return CooldownDurationJitter < CooldownDuration;
        }

        public bool IsFailureJitterSmallerThanDuration()
        {
            return FailureDurationJitter < FailureDuration;
        }

        public float GetJitteredDuration()
        {
            return ActiveDuration + UnityEngine.Random.Range(-ActiveDurationJitter, ActiveDurationJitter);
        }

        public float GetJitteredCooldownDuration()
        {
            // Floored at 0.01 s so a large jitter cannot produce a zero or negative cooldown; 10
            // plus or minus 3 gives 7 to 13.
            return Mathf.Max(CooldownDuration + UnityEngine.Random.Range(-CooldownDurationJitter, CooldownDurationJitter), 0.01f);
        }

        public float GetJitteredFailureDuration()
        {
            return Mathf.Max(FailureDuration + UnityEngine.Random.Range(-FailureDurationJitter, FailureDurationJitter), 0.01f);
        }

        public List<StatMod> SelectModifiers(EnhancementState state, float grade = 0)
        {
            // Checked in priority order: Overloaded or Implosion give null, then Inactive or
            // Cooldown give a copy of the cached tier, then Failed gives the FailedModifiers list
            // itself. Only a value with none of these flags reaches grade selection.
            if ((state & EnhancementState.Overloaded) != 0 || (state & EnhancementState.Implosion) != 0)
            {
                return null;
            }
            if ((state & EnhancementState.Inactive) != 0 || (state & EnhancementState.Cooldown) != 0)
            {
                // ToList gives callers a new list, but the StatMod objects inside it are shared
                // with the tier. The cache is null until some success tier has been selected.
                return LastActiveStatModsCache == null ? null : LastActiveStatModsCache.ToList();
            }
            if ((state & EnhancementState.Failed) != 0)
            {
                return FailedModifiers;
            }

            var successIndex = GetSuccessIndexOfGrade(grade);
            if (successIndex >= 0)
            {
                LastActiveStatModIndex = successIndex;
                LastActiveStatModsCache = SuccessfulEffects[successIndex].Modifiers;
                return SuccessfulEffects[successIndex].Modifiers;
            }

            BareMessenger.Publish(new DebugActionMessage(DebugActionMessage.Action.LogPlain, $"Failed to get successful mods on {name} with state {state}!"));
            return null;
        }

        public int GetSuccessIndexOfGrade(float grade)
        {
            // Scans from the last tier down and returns the first index whose grade's MoreOrEqual
            // accepts the value. With no match, or an empty array, the result is 0.
            for (int i = SuccessfulEffects.Length - 1; i >= 0; i--)
            {
                if (SuccessfulEffects[i].grade.MoreOrEqual(grade))
                {
                    return i;
                }
            }
            return 0;
        }

        public float DefaultGrade()
        {
            return 0;
        }

        public List<StatMod> DefaultModifiers()
        {
            // State 0 passes every flag test, so this selects the tier for grade 0 and updates the
            // cache.
            return SelectModifiers(0);
        }

        /// <summary>
        /// The StatMod objects belong to the asset, so when several enhancements share it, the last
        /// one to call this becomes the source for all of them.
        /// </summary>
        public void SetModSource(IModifierSource source)
        {
            foreach (var successfulEffect in SuccessfulEffects)
            {
                foreach (var statMod in successfulEffect.Modifiers)
                {
                    statMod.modSource = source;
                }
            }

            foreach (var failedModifier in FailedModifiers)
            {
                failedModifier.modSource = source;
            }
        }
    }
}
