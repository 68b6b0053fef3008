/*
 * Lists the stat modifiers acting on a module's StatTagCollection as lines in the stats block. The
 * ModuleStatsContextModifierData component picks whose stats to read and which stat types to show.
 * Init finds that component, resolves the target and subscribes to its stat events. Modify runs
 * each kind of modifier list through ProcessModifiers, which groups mods that have their own
 * tooltip line by source tooltip and turns the rest into plain source-and-value lines. Grouped
 * lines come first, each group sorted by stat priority, followed by the plain lines under the
 * collection's CustomStatText heading.
 */
using SYSALIN.Space;
using Code.Utilities.Attributes;
using Gameplay;
using Gameplay.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    public class ModuleStatsContextModifierData : MonoBehaviour
    {
        /// <summary>
        /// ThisModule reads the component on this GameObject. CentralComputer searches this object
        /// and its parents.
        /// </summary>
        public enum ModuleTarget
        {
            ThisModule,
            CentralComputer,
        }
        public ModuleTarget Target;
        [StatTypeField]
        [SerializeField]
        public List<int> whiteListedTypes;
        [Tooltip("For Composite Weapons - will only list modifier sources that WeaponElements.")]
        public bool CompositeWeaponMode;

        /// <summary>
        /// In composite weapon mode, reading this creates the list if it is null and adds
        /// WeaponDamage, WeaponProximity and WeaponSpeed when they are missing. The getter
        /// therefore changes the serialized list, and the Contains checks stop repeated reads from
        /// adding duplicates.
        /// </summary>
        public List<int> WhiteListedTypes 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {        
                if (CompositeWeaponMode)
                {
                    if (whiteListedTypes == null)
                    {
                        whiteListedTypes = new List<int>();
                    }

                    if (!whiteListedTypes.Contains((int)StatType.WeaponDamage))
                    {
                        this.whiteListedTypes.Add((int)StatType.WeaponDamage);
                    }

                    if (!whiteListedTypes.Contains((int)StatType.WeaponProximity))
                    {
                        this.whiteListedTypes.Add((int)StatType.WeaponProximity);
                    }

                    if (!whiteListedTypes.Contains((int)StatType.WeaponSpeed))
                    {
                        this.whiteListedTypes.Add((int)StatType.WeaponSpeed);
                    }
                }

                return whiteListedTypes;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrbitObject GetTarget()
        {
            // Returns null when no OrbitObject is found, and for any Target value outside the two
            // cases.
            return this.Target switch
            {
                ModuleTarget.ThisModule => this.gameObject.GetComponent<OrbitObject>(),
                ModuleTarget.CentralComputer => this.gameObject.GetComponentInParent<OrbitObject>(),
                _ => default,
            };
        }
    }

    public class ModuleStatsContextModifier : ContextInfoModifier
    {
        public ModuleStatsContextModifierData _data;
        public StatTagCollection _targetStats;

        /// <summary>
        /// Data on the same GameObject takes priority over an assigned one. GetTarget can return
        /// null, in which case no stats are bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            if (go.TryGetComponent<ModuleStatsContextModifierData>(out var data) == true)
            {
                this._data = data;
            }

            if(this._data == null)
            {
                return;
            }

            var target = this._data.GetTarget();

            // Stats are bound only when the target also has a StatTagCollection. Otherwise
            // _targetStats stays null and Modify writes nothing.
            if (target != null && target.TryGetComponent<StatTagCollection>(out var stats))
            {
                this._targetStats = stats;
                this._targetStats.OnChanged += this.OnChanged;
                this._targetStats.OnTagStateChanged += this.OnChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged()
        {
            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged(object value)
        {
            this.OnChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel contextInfo)
        {
            // Both fields are set only by a successful Init, so calling Modify before Init does
            // nothing.
            if (this._data == null
                || this._targetStats == null)
            {
                return;
            }

            // Keyed by the source's tooltip, so all mods from one source form one group.
            Dictionary<string, List<StatMod>> collectedDescribingStats = new Dictionary<string, List<StatMod>>();
            List<string> nonDescribingStats = new List<string>();

            // The order of these calls sets the order of mods inside each group before sorting. It
            // also sets the order of the plain lines, which are never sorted.
            this.ProcessModifiers(this._targetStats.AddMods, collectedDescribingStats, nonDescribingStats);
            this.ProcessModifiers(this._targetStats.MultMods, collectedDescribingStats, nonDescribingStats);
            this.ProcessModifiers(this._targetStats.SetMods, collectedDescribingStats, nonDescribingStats);
            this.ProcessModifiers(this._targetStats.FloorMods, collectedDescribingStats, nonDescribingStats);
            this.ProcessModifiers(this._targetStats.ExpMods, collectedDescribingStats, nonDescribingStats);
            this.ProcessModifiers(this._targetStats.CustomMods, collectedDescribingStats, nonDescribingStats);

            foreach (var entry in collectedDescribingStats)
            {
                // Sorted ascending by StatTypeUtils priority, so a lower priority value is listed
                // first. List.Sort is not stable, so mods with equal priority may swap places.
                entry.Value.Sort((a, b) => StatTypeUtils.GetPriority((StatType)a.StatType).CompareTo(StatTypeUtils.GetPriority((StatType)b.StatType)));
                foreach (var source in entry.Value)
                {
                    contextInfo.StatsBlock.AppendLine(source.TooltipLine);
                }

                // A new Dictionary enumerator that has not been moved reports a default pair. No
                // stored entry equals it, because Dictionary keys cannot be null, so a blank line
                // follows every group.
                if (!entry.Equals(collectedDescribingStats.GetEnumerator().Current))
                {
                    contextInfo.StatsBlock.AppendLine();
                }
            }

            // The heading is written only when at least one plain line exists.
            if (nonDescribingStats.Count > 0)
            {
                contextInfo.StatsBlock.AppendLine(this._targetStats.CustomStatText);
                foreach (string text in nonDescribingStats)
                {
                    contextInfo.StatsBlock.AppendLine(text);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessModifiers(IEnumerable<StatMod> modifiers, Dictionary<string, List<StatMod>> descriptiveGroups, List<string> nonDescriptiveLines)
        {
            foreach (StatMod mod in modifiers)
            {
                // Filtering applies only outside composite weapon mode and only when there is a
                // list. A null list, or composite weapon mode, lets every mod through.
                if (this._data.WhiteListedTypes != null
                    && this._data.WhiteListedTypes.Contains(mod.StatType) == false
                    && this._data.CompositeWeaponMode == false)
                {
                    continue;
                }

                // Once a source has a group, every later mod from it joins that group even when
                // its TooltipLine is blank. Mods from that source seen before the group existed
                // stay plain lines.
                if (descriptiveGroups.TryGetValue(mod.Source.GetTooltip(), out var targetDescribingStatMods))
                {
                    targetDescribingStatMods.Add(mod);
                }
                else if (string.IsNullOrWhiteSpace(mod.TooltipLine) == false)
                {
                    descriptiveGroups.Add(mod.Source.GetTooltip(), new List<StatMod> { mod });
                }
                else
                {
                    // Each plain line has a four-space indent under the heading, then the source
                    // tooltip and the value formatted for its stat type.
                    nonDescriptiveLines.Add($"    {mod.Source.GetTooltip()}   {StatTypeUtils.ToValueString((StatType)mod.StatType, mod.value)}");
                }
            }
        }
    }
}
