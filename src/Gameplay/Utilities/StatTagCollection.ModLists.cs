using System;
using System.Collections.Generic;
using System.Linq;

namespace Gameplay.Utilities
{
    public partial class StatTagCollection
    {
        private Action<string> _onTagStateChanged;

        /// <summary>
        /// The heading tooltips put above the mods that have no text of their own.
        /// </summary>
        public string CustomStatText = string.Empty;

        /// <summary>
        /// Raised when a mod is applied to or removed from this collection.
        /// </summary>
        public event Action OnChanged
        {
            add
            {
                onStatApplied += value;
                onStatRemoved += value;
            }
            remove
            {
                onStatApplied -= value;
                onStatRemoved -= value;
            }
        }

        /// <summary>
        /// Raised with the tag when a named state tag is set or cleared.
        /// </summary>
        public event Action<string> OnTagStateChanged
        {
            add => _onTagStateChanged += value;
            remove => _onTagStateChanged -= value;
        }

        /// <summary>
        /// The active mods that add to the value.
        /// </summary>
        public IEnumerable<StatMod> AddMods => ActiveModsOf(ModifierType.Flat, ModifierType.PrimaryAddend, ModifierType.SecondaryAddend);

        /// <summary>
        /// The active mods that multiply the value, a percentage of the base among them.
        /// </summary>
        public IEnumerable<StatMod> MultMods => ActiveModsOf(ModifierType.Multiply, ModifierType.AdditiveMultiplier);

        /// <summary>
        /// The active mods that replace the value.
        /// </summary>
        public IEnumerable<StatMod> SetMods => ActiveModsOf(ModifierType.Set);

        /// <summary>
        /// The active mods that hold the value up to a floor; no modifier type does, so none.
        /// </summary>
        public IEnumerable<StatMod> FloorMods => Enumerable.Empty<StatMod>();

        /// <summary>
        /// The active mods that raise the value to a power.
        /// </summary>
        public IEnumerable<StatMod> ExpMods => ActiveModsOf(ModifierType.ExponentialMultiplier);

        /// <summary>
        /// The active mods of no other list: those without a modifier and the boost and
        /// reduction description directions.
        /// </summary>
        public IEnumerable<StatMod> CustomMods => ActiveModifiers.Where(m => m != null
            && (m.Mod == null || m.Mod.Type == ModifierType.Boost || m.Mod.Type == ModifierType.Reduction));

        private IEnumerable<StatMod> ActiveModsOf(params ModifierType[] types)
        {
            return ActiveModifiers.Where(m => m != null && m.Mod != null && Array.IndexOf(types, m.Mod.Type) >= 0);
        }

        private void RaiseTagStateChanged(string tag)
        {
            _onTagStateChanged?.Invoke(tag);
        }
    }
}
