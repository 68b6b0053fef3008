using SYSALIN.Client.Utils;
using SYSALIN.Space;
using Gameplay.Tags;
using Gameplay.Utilities;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// An area-of-effect ability that while active applies a list of modifiers to targets within a specified radius.
    /// </summary>
    [Serializable]
    public class DurationAOEStatModifyNpcAbility : BaseDurationAbility, IDescriptiveModifierSource
    {
        /// <summary>
        /// The minimum distance to the AI at which the buff/debuff will be applied to targets.
        /// Determines the minimum radius of a sphere centered around the AI casting it.
        /// </summary>
        public float MinimumDistanceRadius;
        /// <summary>
        /// The maximum distance to the AI at which the buff/debuff will be applied to targets.
        /// Determines the maximum radius of a sphere centered around the AI casting it.
        /// </summary>
        public float MaximumDistanceRadius;
        /// <summary>
        /// A list of modifiers to apply to the target.
        /// They will be applied with the target targeting the parent AI.
        /// This means you can use SourceRole.TargetTagValue (value 2) to get how much this AI is homing on its parent AI target.
        /// </summary>
        public List<StatMod> StatMods;
        [SerializeField]
        public CsObjectReference targetArchetype;
        public CsObjectReference TargetArchetype {

            get
            {
                return targetArchetype;
            }
        }
        [SerializeField]
        public bool AffectsOnlyInSpaceCharacters; 
        /// <summary>
        /// Targets the AI already applied the stat mods to.
        /// Used for optimizyng the lookup of how to remove stats based on proximity.
        /// </summary>
        public List<OrbitObject> currentlyStatModifiedTargets;
        /// <inheritdoc cref="BaseDurationAbility.OnEnable"/>
        public override void OnEnable()
        {
            base.OnEnable();
        }
        /// <inheritdoc cref="BaseDurationAbility.OnTicked"/>
        public override void OnTicked()
        {
        }
        /// <summary>
        /// Evaluates whether the candidate target is within the desired range.
        /// </summary>
        /// <param name="candidateTarget">The object being evaluated as whether to affect.</param>
        public void EvaluateTarget(OrbitObject candidateTarget)
        {
            // Candidates of any other archetype are ignored and logged, and any mods they already
            // hold are left as they are.
            if (candidateTarget.CsArchetype != targetArchetype.CsObject)
            {
                Debug.Log($"{candidateTarget.name}'s archetype ({candidateTarget.CsArchetype.name}) is not equal to this ability's target archetype {targetArchetype.CsObject.name}. It will not be affected.");
                return;
            }
            // With this flag set, only in-space characters limited by fuel are affected.
            if (AffectsOnlyInSpaceCharacters)
            {
                if (candidateTarget is not InSpaceCharacter)
                    return;
                else if (!(candidateTarget as InSpaceCharacter).IsFuelLimited)
                    return;
            }
            //conditions are applied at the individual level just in case the AI is in "artility towards" mode
            ModificationCondition conditionalArea = new ModificationCondition();
            conditionalArea.Add(candidateTarget.GetComponent<TargetableTransform>().IsTargetable);
            // The candidate counts only if its distance to the AI is above the minimum and below
            // the maximum radius, giving a hollow sphere; for example with radii 50 and 200, a
            // ship at 120 passes and one at 30 fails.
            conditionalArea.Add(MinimumDistanceRadius, Relation.GreaterThan, _ => Vector3.Magnitude(ai.OrbitObject.transform.position - candidateTarget.transform.position));
            conditionalArea.Add(MaximumDistanceRadius, Relation.LessThan, _ => Vector3.Magnitude(ai.OrbitObject.transform.position - candidateTarget.transform.position));
            if (conditionalArea.Passes())
            {
                ApplyAdditionalEffectsToTarget(candidateTarget);
                // Mods are added only the first time a target is seen in range, so they do not
                // stack while it stays inside.
                if (!currentlyStatModifiedTargets.Contains(candidateTarget))
                {
                    currentlyStatModifiedTargets.Add(candidateTarget);
                    foreach (StatMod mod in StatMods)
                    {
                        //conditionally set them us instead
                        int oldModId = mod.Id;
                        mod.Id = ai.ModCount;
                        bool conditionMet = true;
                        if (mod.DynamicCondition != null)
                            conditionMet = mod.DynamicCondition.Passes();
                        if (conditionMet)
                            candidateTarget.AddModifier(mod);
                        mod.Id = oldModId;
                    }
                }
            }
            else if(currentlyStatModifiedTargets.Contains(candidateTarget))
            {
                candidateTarget.RemoveModifiers(ai);
                currentlyStatModifiedTargets.Remove(candidateTarget);
            }

        }
        /// <summary>
        /// Gives a chance to apply debuff to targets using information from this ability.
        /// </summary>
        /// <param name="candidateTarget">The target being affected.</param>
        public virtual void ApplyAdditionalEffectsToTarget(OrbitObject candidateTarget)
        {

        }
        /// <inheritdoc cref="BaseDurationAbility.OnAbilityDeactivated"/>
        public override void OnAbilityDeactivated()
        {
            base.OnAbilityDeactivated();
            // On deactivation every tracked target loses this AI's modifiers, so none outlive the
            // ability.
            foreach(OrbitObject orbitObject in currentlyStatModifiedTargets)
                orbitObject.RemoveModifiers(ai);
            currentlyStatModifiedTargets.Clear();
        }
        public string GetHeader()
        {
            return abilityName + "\n<sprite=3> AOE Statmod Ability <sprite=3>";
        }
        public string GetDescription()
        {
            string description = "";
            foreach (StatMod mod in StatMods)
            {
                // Each mod contributes one line of role-based text, and an empty StatMods list
                // gives an empty description.
                description += mod.GetRoleBasedReplacementText(this.GetType(), mod.Id) + "\n";
            }
            return description;
        }
    }
}
