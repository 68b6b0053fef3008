/*
 * Draws a stat as a row of pip elements styled good, mixed, empty or bad, or, when
 * liveUpdateInfo.StatName is found in the bound StatCollection, as a numeric value label with one
 * label per modifier source. The constructors look up named children, gather the existing pip
 * children and then call UpdateTarget, which moves the OnBuff subscription to the new target and
 * runs UpdateVisibility and Update. Update picks the numeric or the pip path, sizes the spacer and
 * refreshes the modifier labels. UpdateContext stores an auxiliary number in otherStat and sets
 * two flags by statType; UpdateValueLabel with callback set and the Multiply modifier labels read
 * them, so UpdateContext has to run first for them to use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Modules;
using Client.Player.Interactions;
using Gameplay.CompositeWeapons;
using Gameplay.Utilities;
using UnityEngine.UIElements;
using static Gameplay.Enviroment.StationVisit;

namespace UI.Core
{
    public partial class PipModifierVE : StateVE
    {
        /// <summary>
        /// Copies the UXML attributes into capacity, buffs, debuffs and base value when the element
        /// is built from markup.
        /// </summary>
        public class PipModifierTraits : UxmlTraits
        {
            public UxmlIntAttributeDescription buffs = new() { name = "buffs", defaultValue = 0 };
            public UxmlIntAttributeDescription debuffs = new() { name = "debuffs", defaultValue = 0 };
            public UxmlIntAttributeDescription capacity = new() { name = "capacity", defaultValue = 0 };
            public UxmlIntAttributeDescription baseValue = new() { name = "base-value", defaultValue = 0 };
            public UxmlStringAttributeDescription name = new() { name = "name", defaultValue = "Default" };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                // The direct cast throws InvalidCastException if these traits are attached to any
                // other element type.
                var pip = (PipModifierVE)ve;
                pip.capacity = capacity.GetValueFromBag(bag, cc);
                pip.buffs = buffs.GetValueFromBag(bag, cc);
                pip.debuffs = debuffs.GetValueFromBag(bag, cc);
                pip.baseValue = baseValue.GetValueFromBag(bag, cc);
            }
        }

        /// <summary>
        /// These strings serve both as USS class names and as the child names that SetupContainers
        /// looks up with Q.
        /// </summary>
        public const string PIP_MODIFIER = "pip-modifier";
        public const string PIP_MODIFIER_PIP = "pip-modifier-pip";
        public const string PIP_MODIFIER_PIP_GOOD = "pip-modifier-pip__good";
        public const string PIP_MODIFIER_PIP_BAD = "pip-modifier-pip__bad";
        public const string PIP_MODIFIER_PIP_EMPTY = "pip-modifier-pip__empty";
        public const string PIP_MODIFIER_PIP_MIXED = "pip-modifier-pip__mixed";
        public const string PIP_MODIFIER_NAME_LABEL = "pip-modifier-name-label";
        public const string PIP_MODIFIER_AMOUNT_LABEL = "pip-modifier-amount-label";
        public const string PIP_MODIFIER_ICON = "pip-modifier-icon";
        public const string PIP_MODIFIER_BASE = "pip-modifier-base";
        public const string PIP_MODIFIER_HAS_STATS = "pip-modifier-has-stats";
        public const string PIP_MODIFIER_STATS = "pip-modifier-stats";
        public const string PIP_MODIFIER_STAT = "pip-modifier-stat";
        public const string PIP_MODIFIER_STAT_NAME = "pip-modifier-stat-name";
        public const string PIP_MODIFIER_STAT_GOOD = "pip-modifier-stat-good";
        public const string PIP_MODIFIER_STAT_BAD = "pip-modifier-stat-bad";
        public const string PIP_MODIFIER_CONTAINER = "pip-modifier-container";

        public const string NO_PIPS = "pip-modifier-no-pips";
        public const string HIDDEN_PIPS = "pip-modifier-no-pips-display";

        /// <summary>
        /// Shared by all instances; each constructor reads and then increments it, so elements are
        /// named pip-modifier-0, pip-modifier-1 and so on in creation order.
        /// </summary>
        public static int NextUniqueVEID = 0;

        #region Pip Fields

        public int _capacity;
        public int _buffs;
        public int _debuffs;
        public int _baseValue;
        public int _statType;
        /// <summary>
        /// Filled by UpdatePips; they split the pips list by index, in the order good, mixed,
        /// empty, then bad.
        /// </summary>
        public int goodPips;
        public int mixedPips;
        public int badPips;
        public int emptyPips;

        /// <summary>
        /// Auxiliary number set by UpdateContext; UpdateValueLabel and Multiply modifier labels
        /// built with useOtherStat read it.
        /// </summary>
        public int otherStat;

        /// <summary>
        /// Together with the show flag, decides in OnShowModifiersChanged whether the modifiers
        /// container is hidden.
        /// </summary>
        public bool hasModifiers;

        #endregion

        #region UIToolkitReferences

        public VisualElement modifiers;
        public VisualElement pipContainer;
        public VisualElement statModifiersContainer;
        public VisualElement statModifiers;
        public VisualElement container;
        public VisualElement spacerContainer;
        public Label nameLabel;
        public Label valueLabel;
        public VisualElement icon;
        /// <summary>
        /// Order matters: a pip's index in this list decides which state class it gets.
        /// </summary>
        public List<VisualElement> pips = new();
        public List<VisualElement> spacerPips = new();

        #endregion

        /// <summary>
        /// The reference is readonly but its fields are not; setting StatName to a name present in
        /// the stat collection switches Update and the label methods from pips to the numeric path.
        /// </summary>
        public readonly LiveUpdateInfo liveUpdateInfo = new();

        public class LiveUpdateInfo
        {
            public CompositeWeaponModule WeaponModule;
            public string StatName;
        }

        #region Stat Modifiers

        /// <summary>
        /// Keyed by modifier source name, so it holds one entry per distinct name; its count is
        /// compared with the modifier count to decide whether labels are rebuilt.
        /// </summary>
        public Dictionary<string, StatModifierElement> _statModifierElements = new();

        public class StatModifierElement
        {
            public VisualElement Container;
            public Label Value;
            public Label Name;
            /// <summary>
            /// How many times MakeStatModifierLabel has counted this source since the entry was
            /// made; Flat and Multiply texts scale with it.
            /// </summary>
            public int Stacks;
        }

        #endregion

        #region Modifiable Primitive Info

        public PipModifiableFloat pipModifiable;
        public ModifiablePrimitive modifiablePrimitive;
        public StatCollection stats;
        public CellModule module;
        /// <summary>
        /// These properties only wrap the underscore fields, so the UXML traits and the code write
        /// the same storage.
        /// </summary>
        public int capacity
        {
            get => _capacity;
            set => _capacity = value;
        }

        public int buffs
        {
            get => _buffs;
            set => _buffs = value;
        }

        public int debuffs
        {
            get => _debuffs;
            set => _debuffs = value;
        }

        public int baseValue
        {
            get => _baseValue;
            set => _baseValue = value;
        }
        
        public int statType
        {
            get => _statType;
            set => _statType = value;
        }

        public CellModule Module => module;

        #endregion

        /// <summary>
        /// Q returns null when no child has the name, so a reference stays null in a tree without
        /// that child. Clearing pips here means the SetupPips that follows starts from only the pip
        /// container's children.
        /// </summary>
        public void SetupContainers()
        {
            container = this.Q<VisualElement>(PIP_MODIFIER_CONTAINER);
            pipContainer = this.Q<VisualElement>(PIP_MODIFIER);
            spacerContainer = this.Q<VisualElement>("pip-modifier-spacer");
            nameLabel = this.Q<Label>(PIP_MODIFIER_NAME_LABEL);
            valueLabel = this.Q<Label>(PIP_MODIFIER_AMOUNT_LABEL);
            icon = this.Q<VisualElement>(PIP_MODIFIER_ICON);
            pips.Clear();
        }

        /// <summary>
        /// Rebuilds both lists from the current children; pips gets the pip container's children
        /// first and then whatever the list held before, so two children plus one earlier pip leave
        /// three entries. Needs SetupContainers first, since it reads spacerContainer and
        /// pipContainer.
        /// </summary>
        public void SetupPips()
        {
            spacerPips.Clear();

            for (var index = 0; index < spacerContainer.childCount; index++)
            {
                spacerPips.Add(spacerContainer[index]);
            }

            var tempContainer = pips.ToArray();

            pips.Clear();

            for (var index = 0; index < pipContainer.childCount; index++)
            {
                pips.Add(pipContainer[index]);
            }

            pips.AddRange(tempContainer);
        }

        /// <summary>
        /// Adds amount new pips to both the container and the end of pips; zero or a negative
        /// amount adds none. Whatever state class is passed, UpdatePips later rewrites it by index.
        /// </summary>
        public void MakePip(string uss, int amount)
        {
            for (var i = 0; i < amount; i++)
            {
                var pip = new VisualElement();

                pip.AddToClassList(PIP_MODIFIER_PIP);
                pip.AddToClassList(uss);

                pipContainer.Add(pip);

                pips.Add(pip);
            }
        }

        #region Modifier Type Info

        /// <summary>
        /// Set by UpdateContext and read by UpdateValueLabel when called with callback set;
        /// _auxValue holds the base used by the last Multiply modifier label.
        /// </summary>
        bool _auxWatcherStarted = false;
        bool _auxValueStarted = false;
        float _auxValue;

        #endregion

        /// <summary>
        /// Used when the element comes from UXML: it only names itself and finds its children, with
        /// no target bound.
        /// </summary>
        public PipModifierVE()
        {
            var pipNumber = NextUniqueVEID++;
            name = $"pip-modifier-{pipNumber}";

            SetupContainers();
        }

        /// <summary>
        /// SetupContainers has to come before SetupPips, and both before UpdateTarget, whose Update
        /// writes to the pips and the spacer.
        /// </summary>
        public PipModifierVE(PipModifiableFloat pipModifiable, CellModule module, StatCollection childCollection, int statType)
        {
            var pipNumber = NextUniqueVEID++;
            name = $"pip-modifier-{pipNumber}";

            SetupContainers();

            SetupPips();

            this.statType = statType;
            UpdateTarget(pipModifiable, module, childCollection);
        }
        
        public PipModifierVE(ModifiablePrimitive modifiablePrimitive, CellModule module, StatCollection childCollection, int statType)
        {
            var pipNumber = NextUniqueVEID++;
            name = $"pip-modifier-{pipNumber}";

            SetupContainers();

            SetupPips();

            this.statType = statType;
            UpdateTarget(modifiablePrimitive, module, childCollection);
        }

        /// <summary>
        /// The handler is removed from the old target first, so an element retargeted several times
        /// reacts only to its current target. The module argument is dereferenced and must not be
        /// null. Thrusters show resistance as the base value; every other module type shows effect.
        /// </summary>
        public void UpdateTarget(PipModifiableFloat pipModifiable, CellModule module, StatCollection childCollection)
        {
            if (this.pipModifiable != null)
                this.pipModifiable.OnBuff -= OnPipModifiableBuff;

            this.pipModifiable = pipModifiable;
            this.stats = childCollection;
            this.module = module;
            this.capacity = module.CurrentStats.baseCapacity;
            this.baseValue = module.Module.ModuleType == ModuleType.Thruster
                ? module.CurrentStats.baseResistance
                : module.CurrentStats.baseEffect;

            // When the live stat resolves, the pip target is dropped so no OnBuff subscription is
            // made, and capacity and base value both come from StartingValue of the
            // modifiablePrimitive field.
            if (stats != null && liveUpdateInfo.StatName != null && childCollection.stats.TryGetValue(liveUpdateInfo.StatName, out var stat))
            {
                this.pipModifiable = null;
                this.capacity = modifiablePrimitive.StartingValue;
                this.baseValue = modifiablePrimitive.StartingValue;
            }

            // Subscribes only while the pip path is still in use.
            if (this.pipModifiable != null)
                this.pipModifiable.OnBuff += OnPipModifiableBuff;

            UpdateVisibility();
            Update();
        }

        /// <summary>
        /// Same steps as the other overload, except the live-stat branch also needs
        /// liveUpdateInfo.WeaponModule set; there capacity and base value come from the argument's
        /// StartingValue.
        /// </summary>
        public void UpdateTarget(ModifiablePrimitive modifiablePrimitive, CellModule module, StatCollection childCollection)
        {
            if (this.modifiablePrimitive != null)
                this.modifiablePrimitive.OnBuff -= OnModifiablePrimitiveBuff;

            this.modifiablePrimitive = modifiablePrimitive;
            this.stats = childCollection;
            this.module = module;
            this.capacity = module.CurrentStats.baseCapacity;
            this.baseValue = module.Module.ModuleType == ModuleType.Thruster ? module.CurrentStats.baseResistance : module.CurrentStats.baseEffect;

            if (stats != null && liveUpdateInfo.StatName != null && liveUpdateInfo.WeaponModule != null && childCollection.stats.TryGetValue(liveUpdateInfo.StatName, out _))
            {
                this.modifiablePrimitive = null;
                this.capacity = modifiablePrimitive.StartingValue;
                this.baseValue = modifiablePrimitive.StartingValue;
            }
            
            if (this.modifiablePrimitive != null)
                this.modifiablePrimitive.OnBuff += OnModifiablePrimitiveBuff;

            UpdateVisibility();
            Update();
        }

        /// <summary>
        /// Both event arguments are ignored; the pips are redrawn from the stored target's current
        /// totals.
        /// </summary>
        private void OnPipModifiableBuff(int x, int y) => UpdatePips(this.pipModifiable);

        /// <summary>
        /// The as cast gives null for any primitive that is not a PipModifiableFloat.
        /// </summary>
        private void OnModifiablePrimitiveBuff(ModifiablePrimitive x) => UpdatePips(x as PipModifiableFloat);


        /// <summary>
        /// A capacity of 25 or less shows the element: 25 shows, 26 hides.
        /// </summary>
        public void UpdateVisibility()
        {
            if (capacity <= 25) this.SetVisibility(true);
            else this.SetVisibility(false);
        }

        /// <summary>
        /// Numeric path: a ModifiableFloat prints with two decimals and a ModifiableInt with none;
        /// any other primitive type leaves the label alone. On the pip path a missing pip target
        /// returns early, so the spacer and modifier labels are not updated either.
        /// </summary>
        public void Update()
        {
            if (stats != null && liveUpdateInfo.StatName != null && stats.stats.TryGetValue(liveUpdateInfo.StatName, out var stat) && stat is ModifiablePrimitive prim)
            {
                if (prim is ModifiableFloat f)
                    UpdateNoPips(f);
                else if (prim is ModifiableInt i)
                    UpdateNoPips(i);
            }
            else
            {
                if (pipModifiable == null)
                    return;

                UpdatePips(pipModifiable);
            }

            // Integer subtraction then float division: capacity 20 gives a flex grow of 0.8, and
            // capacity above 100 gives a negative value.
            spacerContainer.style.flexGrow = (100 - capacity) / 100f;
            
            UpdateStatModifierLabels();
        }

        /// <summary>
        /// Worked example with capacity 10, totalBuffed -4, totalDebuffed -2 and base value 3: good
        /// is 10 - 4 = 6, mixed is min(3, 10 - 6 - 0) = 3, empty is 2 and bad is 10 - 6 - 2 = 2.
        /// The loop marks indices 0 to 5 good, 6 to 8 mixed, 9 and 10 empty, and every later index
        /// bad. With non-negative counts each pip ends with exactly one state class.
        /// </summary>
        public void UpdatePips(PipModifiableFloat modifiable)
        {
            if (capacity <= 25) this.SetVisibility(true);
            else this.SetVisibility(false);

            goodPips = capacity + modifiable.totalBuffed;
            mixedPips = Math.Min(modifiable.baseValue, capacity - goodPips - Math.Max(modifiable.totalDebuffed, 0));
            emptyPips = -modifiable.totalDebuffed;
            badPips = capacity - goodPips - emptyPips;
            for (var index = 0; index < pips.Count; index++)
            {
                var pip = pips[index];
                pip.EnableInClassList(PIP_MODIFIER_PIP_GOOD, index < goodPips);
                pip.EnableInClassList(PIP_MODIFIER_PIP_MIXED, index >= goodPips && index < goodPips + mixedPips);
                pip.EnableInClassList(PIP_MODIFIER_PIP_EMPTY, index >= goodPips + mixedPips && index < goodPips + mixedPips + emptyPips);
                pip.EnableInClassList(PIP_MODIFIER_PIP_BAD, index >= goodPips + mixedPips + emptyPips);
            }
        }

        public void UpdateNoPips(ModifiableFloat modifiable)
        {
            // Two decimals, so 3.456 shows as 3.46.
            valueLabel.text = $"{modifiable.GetValue():F2}";
        }

        public void UpdateNoPips(ModifiableInt modifiable)
        {
            valueLabel.text = $"{modifiable.GetValue():F0}";
        }

        /// <summary>
        /// Flags are reset first so each call starts from false; a null context leaves both false
        /// and falls back to the base value.
        /// </summary>
        public void UpdateContext(ContextInfo context)
        {
            _auxWatcherStarted = false;
            _auxValueStarted = false;
            if (context == null)
            {
                otherStat  = baseValue;
                return;
            }

            switch (statType)
            {
                // Case 0 sets the value flag for every non-null context.
                case 0:
                    _auxValueStarted = true;
                    
                    if (context is BasicContextInfo basicContext)
                    {
                        // A basic context also sets the watcher flag and returns, keeping the
                        // previous otherStat.
                        _auxWatcherStarted = true;
                        return;
                    }
                    
                    if (context is SuppliedStationContextInfo info)
                    {
                        // The top upgrade level gives 0 and the one below it 25; any other level
                        // takes buffPenalty from its entry, so info.level must be a valid index
                        // into levels.
                        if (info.level == station.outpost.upgradeInfo.levels.Count - 1)
                        {
                            otherStat = 0;
                        }
                        else if (info.level == station.outpost.upgradeInfo.levels.Count - 2)
                        {
                            otherStat = 25;
                        }
                        else
                        {
                            otherStat = station.outpost.upgradeInfo.levels[info.level].buffPenalty;
                        }
                    }
                    else if (context is SuppliedStationOreContextInfo oreInfo)
                    {
                    }
                    else if (context is PrefabContextInfo prefabContext &&  prefabContext.prefab.gameObject.TryGetComponent(out AsteroidNetworking.AsteroidNetworkingComponent comp))
                    {
                        _auxValueStarted = true;
                        otherStat = comp.OxygenCapacity;
                    }
                    else
                    {
                        // Fallback for contexts not matched above; an ore context hits its own
                        // branch and leaves otherStat unchanged.
                        otherStat  = baseValue;
                    }

                    break;
                case 1:
                    if (context is CellModuleContextInfo modInfo)
                    {
                        _auxValueStarted = true;
                        // A module whose cached stats lack this key falls back to a capacity of
                        // 50.
                        otherStat = modInfo.cachedStats
                            .GetValueOrDefault("iw.os.cap", new EffectCore { baseCapacity = 50 })
                            .baseCapacity;
                    }
                    else if (context is BasicContextInfo)
                    {
                        // Besides the watcher flag, a basic context writes the label directly and
                        // returns before the break.
                        _auxWatcherStarted = true;
                        otherStat = module.CurrentStats.GetCoolantEffect(Gameplay.Enviroment.Environment.ExternalCoolantIndex);
                        
                        valueLabel.text = CapacityAdjuster.GetConvectionCoolant(module, 0).ToString("F2");
                        return;
                    }
                    else if (context is PrefabContextInfo prefabContext && Enum.TryParse(prefabContext.prefab.name, out ShipAsset shipAsset))
                    {
                        // Reached only when the prefab name parses as a ShipAsset enum name.
                        _auxValueStarted = true;
                        otherStat = shipAsset.oxygenCapacity;
                    }
                    else
                    {
                        otherStat  = baseValue;
                    }

                    break;
                case 2:
                    // Skills default to none, so a context without skills ends at 0 below.
                    EntitySkills entitySkill = EntitySkills.None;
                    if (context is CellModuleContextInfo modContext)
                    {
                        entitySkill = modContext.entitySkills;
                    }
                    else if (context is PrefabContextInfo prefabContext)
                    {
                        entitySkill = prefabContext.entitySkills;
                    }
                    else if (context is BasicContextInfo)
                    {
                        // Returns early as in case 1, so the skill lookup below does not run for a
                        // basic context.
                        _auxWatcherStarted = true;
                        otherStat = module.CurrentStats.GetRadiativeCoolant();
                        
                        valueLabel.text = CapacityAdjuster.GetConductionRadiant(module).ToString("F2");
                        return;
                    }
                    else
                    {
                        otherStat  = baseValue;
                    }

                    // Runs for every non-basic context and overwrites any earlier otherStat, the
                    // base-value fallback included: with the flag it is the sum of heat skill
                    // values, otherwise 0. The label shows that plus baseValue, so 4 and 10 print
                    // 14.00.
                    bool hasSuit = entitySkill.HasFlag(EntitySkills.CoolantConductionBuff);
                    otherStat = hasSuit ? SkillTreeManager.Instance.FetchSkill(context.receiver, (int)Sapientia.Damage.DamageType.Heat).Sum(x => x.value) : 0;
                    valueLabel.text = (otherStat + baseValue).ToString("F2");
                    // Both flags end false in this case.
                    _auxValueStarted = false;
                    
                    break;
                // Case 3 and other stat types change nothing beyond the flag reset.
                case 3: break;
            }
        }

        /// <summary>
        /// The numeric path rebuilds labels only when the entry count differs from the modifier
        /// count. Entries are one per distinct name, so two modifiers sharing a name keep the
        /// counts apart and force a rebuild on every call.
        /// </summary>
        public void UpdateStatModifierLabels()
        {
            if (stats != null && liveUpdateInfo.StatName != null && stats.stats.TryGetValue(liveUpdateInfo.StatName, out var stat))
            {
                var prim = stat as ModifiablePrimitive;

                if (prim is ModifiableFloat f)
                {
                    if (_statModifierElements.Count != f.modifiers.Count)
                    {
                        statModifiers.Clear();
                        _statModifierElements.Clear();
                        MakeStatModifierLabels(f.modifiers, true);
                    }

                    return;
                }

                if (prim is ModifiableInt i)
                {
                    if (_statModifierElements.Count != i.modifiers.Count)
                    {
                        statModifiers.Clear();
                        _statModifierElements.Clear();
                        MakeStatModifierLabels(i.modifiers, true);
                    }

                    return;
                }
            }


            // Pip path: nothing is rebuilt, only the modifiers container's visibility is reapplied
            // from the station setting.
            if (pipModifiable == null)
                return;

            OnShowModifiersChanged(Gameplay.Enviroment.StationVisit.Instance.ShowStatesJson);
        }

        /// <summary>
        /// Modifiers A +0.1, A -0.05 and B +0.2 give group A marked bad and B good; one label per
        /// name is built from the group's first modifier.
        /// </summary>
        public void MakeStatModifierLabels(IEnumerable<PrimitiveModifier> activeModifiers, bool useOtherStat = false)
        {
            var groupedModifiers = new Dictionary<string, (List<PrimitiveModifier> mods, bool good)>();

            foreach (var modifier in activeModifiers)
            {
                // The tuple is a value type, so changes to group only stick because it is written
                // back at the end of each pass.
                if (!groupedModifiers.TryGetValue(modifier.name, out var group))
                    group = (new List<PrimitiveModifier>(), true);

                // Once any member is negative the group stays bad.
                if (modifier.value < 0)
                    group.good = false;

                group.mods.Add(modifier);
                groupedModifiers[modifier.name] = group;
            }

            foreach (var mods in groupedModifiers)
                MakeStatModifierLabel(mods.Key, mods.Value.mods[0], mods.Value.good, useOtherStat);
        }

        /// <summary>
        /// A new source gets a container with a value label then a name label, its good or bad
        /// class fixed at creation; later calls for the same source only change the text.
        /// </summary>
        public void MakeStatModifierLabel(string source, PrimitiveModifier mod, bool good, bool useOtherStat = false)
        {
            if (!_statModifierElements.TryGetValue(source, out var element))
            {
                element = new StatModifierElement
                {
                    Container = new VisualElement(),
                    Name = new Label(source),
                    Value = new Label(),
                    Stacks = 0
                };
                _statModifierElements[source] = element;

                element.Value.text = GetStatModValue(mod, mod.statType, 1);

                element.Container.AddToClassList(PIP_MODIFIER_STAT);
                if (good)
                    element.Container.AddToClassList(PIP_MODIFIER_STAT_GOOD);
                else
                    element.Container.AddToClassList(PIP_MODIFIER_STAT_BAD);

                element.Name.AddToClassList(PIP_MODIFIER_STAT_NAME);

                statModifiers.Add(element.Container);
                element.Container.Add(element.Value);
                element.Container.Add(element.Name);
            }

            // Operations other than Flat and Multiply keep the first text and do not count stacks.
            switch (mod.operation)
            {
                case PrimitiveModifier.Operation.Flat:
                    // Stacks count up per call, so a second call for a source with value 0.1 of
                    // stat type 2 shows 20%.
                    element.Value.text = GetStatModValue(mod, mod.statType, ++element.Stacks);
                    break;
                case PrimitiveModifier.Operation.Multiply:
                    // The base is at least 1: otherStat when useOtherStat is set, otherwise the
                    // parent's value.
                    _auxValue = useOtherStat ? MathF.Max(otherStat <= 1 ? 1 : otherStat, 1) : MathF.Max(mod.parent.value, 1);
                    // The stack counter is incremented inside this log call's argument, so
                    // removing or moving this line stops Multiply labels from counting stacks.
                    Log.Info($"{otherStat} {(_auxValue * (mod.value - 1)) * (1f + (0.01f * ++element.Stacks))}");
                    // Value 1.2 with otherStat 50 and Stacks now 1 shows 20% then 50 × 0.2 × 1.01
                    // = 10.10, followed by the stat name.
                    element.Value.text = $"{(mod.value - 1) * 100f:F0}% {(_auxValue * (mod.value - 1)) * (1f + (0.01f * element.Stacks)):F2}{mod.statName}";
                    break;
            }
        }

        /// <summary>
        /// Value 0.15 with 2 stacks prints 30% in percent form, or 0.30 plus the stat name in
        /// absolute form; type 0 is absolute only for the Bounding Box source.
        /// </summary>
        public string GetStatModValue(PrimitiveModifier mod, int statType, int stacks)
        {
            return statType switch
            {
                0 => mod.name == "Bounding Box"
                    ? $"{mod.value * stacks:F2}{mod.statName}"
                    : $"{mod.value * 100f * stacks:F0}%",
                1 => $"{mod.value * stacks:F2}{mod.statName}",
                2 => $"{mod.value * 100f * stacks:F0}%",
                _ => $"{mod.value * 100f * stacks:F0}%"
            };
        }

        #region Callbacks

        /// <summary>
        /// Unlike UpdateStatModifierLabels this always rebuilds: children are removed back to
        /// front, the dictionary is emptied so every source restarts at zero stacks, and the labels
        /// are made again. Only the numeric path passes useOtherStat.
        /// </summary>
        public void OnStatModifiersChanged()
        {
            if (stats != null && liveUpdateInfo.StatName != null && stats.stats.TryGetValue(liveUpdateInfo.StatName, out var stat))
            {
                var prim = stat as ModifiablePrimitive;

                if (prim is ModifiableFloat f)
                {
                    for (int i = statModifiers.childCount - 1; i >= 0; i--)
                    {
                        statModifiers.Remove(statModifiers[i]);
                    }
                    _statModifierElements.Clear();
                    MakeStatModifierLabels(f.modifiers, true);

                    return;
                }

                if (prim is ModifiableInt intPrim)
                {
                    for (int j = statModifiers.childCount - 1; j >= 0; j--)
                    {
                        statModifiers.Remove(statModifiers[j]);
                    }
                    _statModifierElements.Clear();
                    MakeStatModifierLabels(intPrim.modifiers, true);

                    return;
                }
            }


            for (int i = statModifiers.childCount - 1; i >= 0; i--)
            {
                statModifiers.Remove(statModifiers[i]);
            }
            _statModifierElements.Clear();

            MakeStatModifierLabels(pipModifiable.modifiers);
        }

        /// <summary>
        /// Hidden when there are no modifiers or when showing is turned off.
        /// </summary>
        public void OnShowModifiersChanged(bool show)
        {
            modifiers.EnableInClassList(StyleConsts.HiddenMarker, !hasModifiers || !show);
        }

        #endregion

        /// <summary>
        /// Without callback, stat types 0 to 2 write the given string followed by the stat name and
        /// other types leave the label. With callback, the text comes from the flags and otherStat
        /// left by the last UpdateContext.
        /// </summary>
        public void UpdateValueLabel(string defaultString, bool callback = false)
        {
            if (!callback)
            {
                switch (statType)
                {
                    case 0:
                        valueLabel.text = $"{defaultString}{liveUpdateInfo.StatName}";
                        break;
                    case 1:
                        valueLabel.text = $"{defaultString}{liveUpdateInfo.StatName}";
                        break;
                    case 2:
                        valueLabel.text = $"{defaultString}{liveUpdateInfo.StatName}";
                        break;
                }
            }
            else
            {
                switch (statType)
                {
                    case 0:
                        // Set only by a basic context; otherStat is turned into a processing time
                        // through the station's upgrade info.
                        if (_auxWatcherStarted)
                            valueLabel.text = $"{CurrentUpgradeInfoVE.GetProcessingTime(station.outpost.upgradeInfo, otherStat):F2}{liveUpdateInfo.StatName}";
                    break;
                    case 1:
                        // With the same stat type, UpdateContext sets at most one of these two
                        // flags in case 1, so only one of the assignments runs.
                        if (_auxValueStarted)
                            valueLabel.text =
                                $"{module.Module.CellModuleWizardItem.asset.oxygenCapacity * otherStat:F2}{liveUpdateInfo.StatName}";
                        if (_auxWatcherStarted)
                            valueLabel.text = $"{otherStat * CurrentCellInfoVE.GetConvectionCoolant(module):F2}{liveUpdateInfo.StatName}";
                    break;
                    case 2:
                        if (_auxWatcherStarted)
                            valueLabel.text = $"{otherStat * CurrentCellInfoVE.GetConductionRadiant(module):F2}{liveUpdateInfo.StatName}";
                    break;
                }
            }
        }
    }
}
