namespace Gameplay.Utilities
{
    using Gameplay.Tags;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A collection whose mods take effect only when its tags, and any dynamic condition, allow;
    /// the rest wait in InactiveModifiers.
    /// </summary>
    public partial class StatTagCollection : StatCollection
    {
        public List<CsTag> initTags;
        public List<CsTag> runtimeTags;
        public List<StatMod> InactiveModifiers = new();

        public StatTagCollection ParentCollection;
        public Action OnActiveModsChange;

        public StatTagCollection()
        {
        }

        public StatTagCollection(IStatCollectionHolder holder)
        {
            collectionHolder = holder;
        }

        #region OVERRIDEN STATCOLLECTION FUNCTIONS

        public override IModifierSource ApplyModifier(StatMod mod)
        {
            if (mod.Modifier != null)
            {
                //All values are initialized here to be in line with current scheduled update with StatModStack levels
                InitDynamicMod(mod);

                //Apply Modifiers should be Check Based
                if (TagsValid(mod.Configuration))
                {
                    ref var data = ref GetStatData<ModifiablePrimitive>(mod.StatType);

                    data?.AddModifier(mod.Modifier);

                    // Set after AddModifier, so the information source comes from the mod, not a
                    // caller argument.
                    mod.Modifier.InformationSource = mod.Source;

                    ActiveModifiers.Add(mod);
                }
                else
                {
                    // Kept so a later tag change can promote the mod in RefreshAttachedMods.
                    InactiveModifiers.Add(mod);
                }

                onStatApplied?.Invoke();
                HandOnToChildren(new List<StatMod> { mod }, new List<StatMod>());
            }

            return mod.Source;
        }

        public override void ApplyModifiers(IEnumerable<StatMod> mods, IModifierSource source = null, bool startEnabled = true)
        {
            foreach (var mod in mods)
            {
                // Mods without a dynamic value are left untouched.
                InitDynamicMod(mod);

                //Apply Modifiers should be Check Based
                if (TagsValid(mod.Configuration))
                {
                    ref var dataStore = ref GetStatData<ModifiablePrimitive>(mod.StatType);

                    mod.Modifier.InformationSource = source;
                    dataStore?.AddModifier(mod.Modifier, startEnabled);

                    ActiveModifiers.Add(mod);
                }
                else
                {
                    InactiveModifiers.Add(mod);
                }
            }

            OnModifiersChange?.Invoke();
            HandOnToChildren(new List<StatMod>(mods), new List<StatMod>());
        }

        public void InitDynamicMod(StatMod mod)
        {
            //Initialize Rule Values Here
            if((mod.DynamicValue != null) && !mod.DynamicValue.IsInitialized)
            {
                mod.DynamicValue.Init(mod);
                mod.DynamicValue.OnValueChange += CheckModValueUpdate;
                mod.IsInitialized = true;
            }
        }

        /// <summary>
        /// Moves the mod between the active and inactive mods when its tags or dynamic value no
        /// longer allow it where it is; a mod that stays active has its stat worked out again.
        /// </summary>
        public void CheckDynamicModState(StatMod mod)
        {
            bool active = ActiveModifiers.Contains(mod);
            if (!active && !InactiveModifiers.Contains(mod))
            {
                return;
            }

            _handOnSuspended++;
            bool shouldBeActive = ModShouldBeActive(mod);
            if (active && !shouldBeActive)
            {
                ActiveModifiers.Remove(mod);
                InactiveModifiers.Add(mod);
                TakeModifierOffStat(mod);
            }
            else if (!active && shouldBeActive)
            {
                InactiveModifiers.Remove(mod);
                ApplyModifier(mod);
            }
            else if (active)
            {
                GetStatData<ModifiablePrimitive>(mod.StatType)?.MarkDirty();
            }
            _handOnSuspended--;

            OnModifiersChange?.Invoke();
        }

        /// <summary>
        /// A mod's dynamic value changed: it is checked here and in every child that holds it.
        /// </summary>
        public void CheckModValueUpdate(StatMod mod)
        {
            CheckDynamicModState(mod);

            foreach (var child in ChildCollections)
            {
                child.CheckModValueUpdate(mod);
            }
        }

        /// <summary>
        /// Above zero while the collection sorts or takes in mods by itself (a refresh, a dynamic
        /// value's change, an update from its parent); those are not handed on again.
        /// </summary>
        private int _handOnSuspended;

        /// <summary>
        /// Hands the mods applied to or removed from this collection on to its children, which
        /// keep those their own tags allow.
        /// </summary>
        private void HandOnToChildren(List<StatMod> addedMods, List<StatMod> removedMods)
        {
            if (_handOnSuspended > 0 || addedMods.Count + removedMods.Count == 0)
            {
                return;
            }

            foreach (var child in ChildCollections.ToArray())
            {
                child.UpdateMods(addedMods, removedMods);
            }
        }

        /// <summary>
        /// The stat loses the mod's modifier until the mod is active again.
        /// </summary>
        private void TakeModifierOffStat(StatMod mod)
        {
            switch (GetStatData<ModifiablePrimitive>(mod.StatType))
            {
                case ModifiableFloat floatStat when mod.Modifier is FloatModifier floatModifier:
                    floatStat.RemoveFloatModifier(floatModifier);
                    break;
                case ModifiableInt intStat when mod.Modifier is IntModifier intModifier:
                    intStat.RemoveFloatModifier(intModifier);
                    break;
            }
        }

        public override void RemoveModifier(IModifierSource source)
        {
            // Inactive mods are cleared first; base then drops the active ones and the stat
            // modifiers.
            var sourceList = new HashSet<IModifierSource> { source };

            var removedMods = ActiveModifiers.FindAll(modifier => sourceList.Contains(modifier.Source));
            var localModsToRemove = new List<StatMod>();
            foreach (var modifier in InactiveModifiers)
            {
                if (sourceList.Contains(modifier.Source))
                {
                    localModsToRemove.Add(modifier);
                }
            }

            foreach (var localModToRemove in localModsToRemove)
            {
                InactiveModifiers.Remove(localModToRemove);
            }

            removedMods.AddRange(localModsToRemove);

            base.RemoveModifier(source);
            onStatRemoved?.Invoke();
            HandOnToChildren(new List<StatMod>(), removedMods);
        }

        /// <summary>
        /// Tag configurations are data, not stats, so they are never registered.
        /// </summary>
        public override void RegisterStat<T>(int typeId, ref T data)
        {
            if (typeof(T) == typeof(ModTagConfiguration))
            {
                return;
            }

            base.RegisterStat(typeId, ref data);
        }

        #endregion

        #region CLASS LOGIC FUNCTIONS

        /// <summary>
        /// Moves mods between active and inactive to match current tags and dynamic values, then
        /// does the same in every child.
        /// </summary>
        public void RefreshAttachedMods(bool firstInStack = false)
        {
            //Refresh this collection and all children collections
            //this collection.

            //On Call from Ruler Stat changes -> base stat chain reaction, rule dependent mods have to be checked, added, removed, swapped, etc
            //use StatMod source
            _handOnSuspended++;
            for (int i = ActiveModifiers.Count - 1; i >= 0; i--)
            {
                var mod = ActiveModifiers[i];

                if (mod.Source.IsModStackBase == firstInStack)
                {
                    //Remap active to inactive if needed
                    if (!ModShouldBeActive(mod))
                    {
                        ActiveModifiers.RemoveAt(i);
                        InactiveModifiers.Add(mod);
                        TakeModifierOffStat(mod);
                    }
                }
                else
                {
                    //Remap inactive to active if needed
                    if (ModShouldBeActive(mod))
                    {
                        //This will disable the stats associated with this mod (and needs refresh)
                        RemoveModifier(mod.Source);
                        ApplyModifier(mod);
                    }
                }
            }

            // A copy, since ApplyModifier and Remove change InactiveModifiers during the loop.
            var localInactiveModders = InactiveModifiers.ToArray();
            foreach (var mod in localInactiveModders)
            {
                //refresh if mod source is base
                if (mod.Source.IsModStackBase == firstInStack)
                {
                    //Remap inactive to active if needed
                    if (ModShouldBeActive(mod))
                    {
                        InactiveModifiers.Remove(mod);
                        ApplyModifier(mod);
                    }
                }
            }
            _handOnSuspended--;

            OnModifiersChange?.Invoke();

            foreach (var child in ChildCollections)
            {
                // Children refresh after this collection so inherited state is already settled.
                child.RefreshAttachedMods(firstInStack);
            }
        }

        /// <summary>
        /// After sweeping base stat collection, can now sweep all child collections for their own required tags
        /// calling UpdateMods will refresh all attached mods from child collections
        /// </summary>
        public void UpdateMods(List<StatMod> addedMods, List<StatMod> removedMods)
        {
            // Adds come before removes; a mod in both lists from the same source ends up removed.
            _handOnSuspended++;
            ApplyModifiers(addedMods);

            foreach (var removedMod in removedMods)
            {
                RemoveModifier(removedMod.Source);
            }
            _handOnSuspended--;

            foreach (var childCollection in ChildCollections)
            {
                childCollection.UpdateMods(addedMods, removedMods);
            }
        }

        /// <summary>
        /// Check Mod Against tags and dynamic values
        /// </summary>
        /// <param name="statMod"></param>
        /// <returns></returns>
        public bool ModShouldBeActive(StatMod statMod)
        {
            //determine modTags and collection tags
            var statModConfiguration = statMod.Configuration;

            if (TagsValid(statModConfiguration) && DynamicConditionValid(statMod))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// No configuration means no tag rules, so the mod passes.
        /// </summary>
        public bool TagsValid(ModTagConfiguration modTagConfiguration)
        {
            var modTagConfig = modTagConfiguration;

            if (modTagConfig != null)
            {
                //check Collection for required Tags
                var requiredTags = new List<CsTag>(modTagConfig.RequiredCollectionTags);
                var excludedTags = new List<CsTag>(modTagConfig.ExcludedCollectionTags);

                foreach (var reqTag in requiredTags)
                {
                    // Each required tag must be present on this collection; inherited tags do not
                    // count.
                    if (!HasLocalTag(reqTag))
                    {
                        return false;
                    }
                }

                foreach (var exclTag in excludedTags)
                {
                    if (HasLocalTag(exclTag))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public bool HasLocalTag(CsTag tag)
        {
            // Throws when runtimeTags is null, while LocalTags allows null.
            return runtimeTags.Contains(tag);
        }

        public bool HasLocalTags(CsTag[] tags)
        {
            foreach (var tag in tags)
            {
                if (HasLocalTag(tag))
                {
                    return true;
                }
            }

            return false;
        }

        public bool DynamicConditionValid(StatMod statMod)
        {
            if (statMod.DynamicValue != null)
            {
                //Get Count for dynamicValue
                return statMod.DynamicValue.GetValue() > 0;
            }

            return true;
        }

        /// <summary>
        /// True if any required or excluded tag of the mod appears locally or in any parent. Throws
        /// if the mod has no configuration.
        /// </summary>
        public bool IncludesTagConfig(StatMod mod)
        {
            var config = mod.Configuration;
            var osTags = AllTags();

            var relTags = new List<CsTag>();

            relTags.AddRange(config.RequiredCollectionTags);
            relTags.AddRange(config.ExcludedCollectionTags);

            foreach (var relTag in relTags)
            {
                if (osTags.Contains(relTag))
                {
                    return true;
                }
            }

            return false;
        }

        public List<CsTag> LocalTags()
        {
            var t = new List<CsTag>();

            if (runtimeTags != null)
            {
                t.AddRange(runtimeTags);
            }

            return t;
        }

        public List<CsTag> InheritedTags()
        {
            var t = new List<CsTag>();

            var collection = ParentCollection;

            // Walks up to the root, so deeper collections collect more tags. A cycle would not
            // end.
            while (collection != null)
            {
                t.AddRange(collection.LocalTags());

                collection = collection.ParentCollection;
            }

            return t;
        }

        public List<CsTag> AllTags()
        {
            var t = new List<CsTag>();

            t.AddRange(LocalTags());
            t.AddRange(InheritedTags());

            return t;
        }

        public void OverrideInitTags(CsTag[] overrideTags)
        {
            // Replaces the tags but does not refresh mods; OnActiveModsChange listeners must do
            // that.
            runtimeTags.Clear();
            runtimeTags.AddRange(overrideTags);

            OnActiveModsChange?.Invoke();
        }

        public void RegisterChildCollection(StatTagCollection collection)
        {
            // The parent is set first so the refresh sees the new link.
            collection.ParentCollection = this;
            ChildCollections.Add(collection);
            collection.UpdateMods(HandedOnMods(), new List<StatMod>());

            RefreshAttachedMods();
        }

        public void UnregisterChildCollection(StatTagCollection collection)
        {
            // ParentCollection on the removed child is left as is.
            ChildCollections.Remove(collection);
            collection.UpdateMods(new List<StatMod>(), HandedOnMods());

            RefreshAttachedMods();
        }

        /// <summary>
        /// The mods this collection holds, active or not: those its children take from it.
        /// </summary>
        private List<StatMod> HandedOnMods()
        {
            var mods = new List<StatMod>(ActiveModifiers);
            mods.AddRange(InactiveModifiers);
            return mods;
        }

        #endregion

        #region TAGS, LOOKUPS AND LISTS

        /// <summary>
        /// A stat modifier as the modifier lists show it: the mod and the key it is listed by.
        /// </summary>
        public class CachedStat
        {
            public int hash;
            public StatMod mod;
        }

        /// <summary>
        /// Stats of a weapon reachable by their owner type and field name.
        /// </summary>
        public Dictionary<AccessPath, PrimaryStat> PrimaryStats;

        /// <summary>
        /// Stats worked out from the primary ones, by the same paths.
        /// </summary>
        public Dictionary<AccessPath, PrimaryStat> DerivedStats;

        /// <summary>
        /// Raised after a mod is applied to this collection.
        /// </summary>
        public event Action onStatApplied;

        /// <summary>
        /// Raised after mods of a source are removed from this collection.
        /// </summary>
        public event Action onStatRemoved;

        private readonly Dictionary<string, int> _stringTags = new Dictionary<string, int>();

        public List<StatTagCollection> subCollections => ChildCollections;

        /// <summary>
        /// The collections that take mods sent to this one: its children.
        /// </summary>
        public IEnumerable<StatCollection> GetStatContainers => ChildCollections;

        /// <summary>
        /// The active mods, each listed once.
        /// </summary>
        public CachedStat[] modifiedCache
        {
            get
            {
                var cache = new CachedStat[ActiveModifiers.Count];
                for (int i = 0; i < cache.Length; i++)
                {
                    cache[i] = new CachedStat { hash = ActiveModifiers[i].GetHashCode(), mod = ActiveModifiers[i] };
                }

                return cache;
            }
        }

        /// <summary>
        /// Sets a named state tag; tags set twice must be cleared twice.
        /// </summary>
        public void Tag(string tag)
        {
            _stringTags.TryGetValue(tag, out int count);
            _stringTags[tag] = count + 1;
            if (count == 0)
            {
                RaiseTagStateChanged(tag);
            }
        }

        public void Untag(string tag)
        {
            if (!_stringTags.TryGetValue(tag, out int count))
            {
                return;
            }

            if (count <= 1)
            {
                _stringTags.Remove(tag);
                RaiseTagStateChanged(tag);
            }
            else
            {
                _stringTags[tag] = count - 1;
            }
        }

        /// <summary>
        /// True when any of the named state tags is set.
        /// </summary>
        public bool Taggeds(params string[] tags)
        {
            foreach (string tag in tags)
            {
                if (_stringTags.ContainsKey(tag))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The current value of a registered stat as T, or the default when it is not registered.
        /// </summary>
        public T GetOrDefault<T>(int typeId, T defaultValue)
        {
            if (!Stats.TryGetValue(typeId, out StatBase stat) || stat?.Data == null)
            {
                return defaultValue;
            }

            float value = stat.Data.value;
            if (typeof(T).IsEnum)
            {
                return (T)Enum.ToObject(typeof(T), (int)value);
            }

            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// Applies a mod that arrives with its tag, which the collection keeps as a state tag.
        /// </summary>
        public void Add<TTag, TValue>(TTag tagType, TValue tagValue, StatMod mod)
        {
            Tag($"{tagType}:{tagValue}");
            ApplyModifier(mod);
        }

        public void Remove(IModifierSource source)
        {
            RemoveModifier(source);
        }

        /// <summary>
        /// Removes the damage-taken mods listed under the damage type's name.
        /// </summary>
        public void RemoveAllResistancesOfDamageType(Gameplay.Damage.DamageType damageType)
        {
            string typeName = damageType?.ToString();
            if (string.IsNullOrEmpty(typeName))
            {
                return;
            }

            var sources = new List<IModifierSource>();
            foreach (StatMod mod in ActiveModifiers)
            {
                if (mod.StatType == (int)StatType.DamageTakenMod && mod.Modifier != null && mod.Modifier.name == typeName)
                {
                    sources.Add(mod.Source);
                }
            }

            foreach (IModifierSource source in sources)
            {
                Remove(source);
            }
        }

        #endregion

        #region CLEANUP

        public void OnDestroy()
        {
            // Only active mods are cleaned up here; dynamic values on inactive mods stay
            // subscribed.
            foreach (var mod in ActiveModifiers)
            {
                if (mod.DynamicValue is ModDynamicValue dy && dy.IsInitialized)
                {
                    dy.Destroy();
                }
            }
        }

        #endregion
    }

}
