/*
 * Holds a collection's stats by integer type id, puts stat mods' modifiers on them and takes them
 * off again by source. Stats must be registered before mods arrive, since a mod finds its stat by
 * StatType. ApplyModifiers and RemoveModifier keep ActiveModifiers in step and raise
 * OnModifiersChange. Pip stats are also recorded against their base type. The virtual methods are
 * overridden by StatTagCollection, which adds tag checks and hands mods on to child collections.
 */
namespace Gameplay.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Stat multipliers handled here will effect Tag and nontag stat collections identically!
    /// </summary>
    public partial class StatCollection
    {
        public Action OnModifiersChange;
        public Dictionary<int, StatBase> Stats = new Dictionary<int, StatBase>();

        public IStatCollectionHolder collectionHolder;
        public IStatCollectionHolder Holder { get => collectionHolder; set => collectionHolder = value; }

        public List<StatTagCollection> ChildCollections = new();
        public List<StatMod> ActiveModifiers = new List<StatMod>();
        public Dictionary<int, PipStatDefinition> PipStatTable = new Dictionary<int, PipStatDefinition>();
        public Dictionary<int, ModifiablePrimitive> PipExcludingStats = new();

        public void SetHolder(IStatCollectionHolder holder)
        {
            Holder = holder;
        }

        /// <summary>
        /// Loads the holder's stats through StatLoaderSacrament; if stats are already present it
        /// logs an error but loads again anyway.
        /// </summary>
        public void Setup()
        {
            if (Stats.Keys.Count > 0)
            {
                Debug.LogError($"Statcollection has already initialized stats! (Will cause leaks)");
            }

            StatLoaderSacrament.GetStatsFromHolder(Holder, this);
        }

        /// <summary>
        /// Needs a non-empty levelStats whose first entry is a LevelStatInt, and a registered
        /// MaxEquippableStatSlots stat. Only that first entry is read, at the given level.
        /// </summary>
        public void RegisterLevelStats(int level, List<LevelStat> levelStats)
        {
            ref ModifiableInt maxSlotStat = ref GetStatData<ModifiableInt>((int)StatType.MaxEquippableStatSlots);

            //Max level stat is specified to always be at 0 index.
            maxSlotStat.SetBaseValue(((LevelStatInt)levelStats[0]).GetValueAtLevel(level));

        }

        /// <summary>
        /// The recalculation flag comes from the stat type and is set before the duplicate check,
        /// so a refused duplicate still gets it. The first registration for an id is the one that
        /// stays.
        /// </summary>
        public void RegisterStat<T>(StatType type, ref T data) where T : ModifiablePrimitive
        {
            data.RequiresRecalculation = type.RequiresRecalculation();

            if (!Stats.ContainsKey((int)type))
            {
                data.StatTypeId = (int)type;
                Stats.Add((int)type, new StatBase((int)type, data));
            }
            else
            {
                Debug.LogError($"StatType: {type} : is already registered.");
            }
        }

        /// <summary>
        /// Unlike the StatType overload, this one leaves RequiresRecalculation as it is.
        /// </summary>
        public virtual void RegisterStat<T>(int typeId, ref T data) where T : ModifiablePrimitive
        {
            if (!Stats.ContainsKey(typeId))
            {
                data.StatTypeId = typeId;
                Stats.Add(typeId, new StatBase(typeId, data));
            }
            else
            {
                Debug.LogError($"StatType: {typeId} : is already registered.");
            }
        }

        /// <summary>
        /// Stats[typeId] throws when the id is not registered, and a stat of another kind is left
        /// untouched. MarkDirty makes the next GetValue recompute with the new base.
        /// </summary>
        public virtual void OverrideBaseValue(int typeId, float value)
        {
            var modData = Stats[typeId];
            if (modData.Data is ModifiableFloat flt)
            {
                flt.BaseValue = value;
                flt.MarkDirty();
            }
        }

        public virtual void OverrideBaseValue(int typeId, int value)
        {
            var modData = Stats[typeId];
            if (modData.Data is ModifiableInt integer)
            {
                integer.BaseValue = value;
                integer.MarkDirty();
            }
        }

        /// <summary>
        /// Unlike RegisterStat, a repeated pipType or baseType makes Dictionary.Add throw.
        /// </summary>
        public void RegisterStatPip<T>(StatType baseType, StatType pipType, ref T data) where T : ModifiablePrimitive, IPipStat
        {
            RegisterStat<T>(pipType, ref data);

            PipStatTable.Add((int)pipType, new PipStatDefinition(baseType, pipType));
            PipExcludingStats.Add((int)baseType, data);
        }

        /// <summary>
        /// A mod with no modifier is passed over, and the mod's source is returned either way.
        /// Unlike ApplyModifiers, this path does not record the mod in ActiveModifiers.
        /// </summary>
        public virtual IModifierSource ApplyModifier(StatMod mod)
        {
            if (mod.Modifier == null)
            {
                return mod.Source;
            }

            ref var data = ref GetStatData<ModifiablePrimitive>(mod.StatType);

            data?.AddModifier(mod.Modifier);

            return mod.Source;
        }

        /// <summary>
        /// OnModifiersChange is raised once, after the whole batch. Each mod needs a modifier and a
        /// registered stat, since neither is checked here.
        /// </summary>
        public virtual void ApplyModifiers(IEnumerable<StatMod> mods, IModifierSource source = null, bool startEnabled = true)
        {
            foreach (var mod in mods)
            {
                var dataStore = GetStatData<ModifiablePrimitive>(mod.StatType);

                mod.Modifier.InformationSource = source;
                dataStore.AddModifier(mod.Modifier, startEnabled);

                ActiveModifiers.Add(mod);
            }
            OnModifiersChange?.Invoke();
        }

        /// <summary>
        /// Works on every stat, so no stat type is needed to find the source's modifiers.
        /// </summary>
        public virtual void RemoveModifier(IModifierSource source)
        {
            var localSourceList = new HashSet<IModifierSource> { source };

            foreach (var stat in Stats)
            {
                ModifiablePrimitive pMod = stat.Value.Data;
                pMod.RemoveModsFromSource(source);
            }

            ActiveModifiers.RemoveAll(activeMod => localSourceList.Contains(activeMod.Source));
            OnModifiersChange?.Invoke();
        }
    }
}
