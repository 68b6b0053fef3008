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
    /// An NpcAbility that periodically applies a list of modifiers to targets within a specified radius.
    /// Works the same as the DurationAOEStatModifyAbility, but this one is loopable over time based on a timer.
    /// This means the targets will only get affected for certain amont of time, but the effect will be continuous/spammable for example every 5 seconds 
    /// (where the effect will apply every 5 seconds but for example only the next 1 second).
    /// </summary>
    [Serializable]
    public class PassiveAOEDistanceStatApplyAbility : BasePassiveAbility, IDescriptiveModifierSource
    {
        /// <summary>
        /// The name the ability is shown under.
        /// </summary>
        public string name;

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
        /// <summary>
        /// Targets the AI already applied the stat mods to.
        /// Used for optimizyng the lookup of how to remove stats based on proximity.
        /// </summary>
        public List<OrbitObject> currentlyStatModifiedTargets;
        /// <inheritdoc cref="BasePassiveAbility.OnEnable"/>
        public override void OnEnable()
        {
            base.OnEnable();
        }
        /// <inheritdoc cref="BasePassiveAbility.Tick"/>
        public override void Tick()
        {
            // Out-of-range or untargetable targets lose this AI's modifiers but stay in the list,
            // so they are removed again on later ticks.
            foreach(var orbitObject in currentlyStatModifiedTargets)
            {
                bool shouldKeep = false;
                ModificationCondition condition = new ModificationCondition();
                condition.Add(orbitObject.GetComponent<TargetableTransform>().IsTargetable);
                // Same hollow-sphere rule as the duration ability: distance above the minimum and
                // below the maximum radius.
                condition.Add(MinimumDistanceRadius, Relation.GreaterThan, _ => Vector3.Magnitude(ai.OrbitObject.transform.position - orbitObject.transform.position));
                condition.Add(MaximumDistanceRadius, Relation.LessThan, _ => Vector3.Magnitude(ai.OrbitObject.transform.position - orbitObject.transform.position));
                if (condition.Passes())
                    shouldKeep = true;
                if (!shouldKeep)
                    orbitObject.RemoveModifiers(ai);
            }
        }
        /// <summary>
        /// Runs when the ability ends.
        /// </summary>
        public override void OnAbilityDeactivated()
        {
            base.OnAbilityDeactivated();
            // On deactivation every tracked target loses this AI's modifiers and the list is
            // emptied.
            foreach (var orbitObject in currentlyStatModifiedTargets)
                orbitObject.RemoveModifiers(ai);
            currentlyStatModifiedTargets.Clear();
        }
        /// <inheritdoc cref="IDescriptiveModifierSource.GetHeader"/>
        public string GetHeader()
        {
            return name + "\n<sprite=3> Passive AOE Statmod Ability <sprite=3>";
        }
        /// <inheritdoc cref="IDescriptiveModifierSource.GetDescription"/>
        public string GetDescription()
        {
            string description = "";
            foreach (StatMod mod in StatMods)
            {
                description += mod.GetRoleBasedReplacementText(this.GetType(), mod.Id) + "\n";
            }
            return description;
        }
    }
}
