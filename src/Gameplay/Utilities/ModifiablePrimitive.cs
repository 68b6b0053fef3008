namespace Gameplay.Utilities
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    //Base class for modifiable values
    public abstract class ModifiablePrimitive
    {
        /// <summary>
        /// False by default, so a fresh primitive returns its default CalculatedValue until marked
        /// dirty.
        /// </summary>
        public bool RequiresRecalculation = false;

        public abstract void RecalculateValue();

        public abstract void AddModifier(PrimitiveModifier mod, bool startEnabled = true);
        public abstract void RemoveModsFromSource(IModifierSource source);

        public void MarkDirty()
        {
            RequiresRecalculation = true;
        }

        public abstract IEnumerable<PrimitiveModifier> GetAllModifiers();
    }

    //T - Value Type - EG - float - ModifiableFloat.BaseValue
    //M - PrimitiveModifier Type - EG - FloatModifier - FloatModifier.Amount
    [Serializable]
    public abstract class ModifiablePrimitive<T, M> : ModifiablePrimitive where T : struct, IComparable, IFormattable, IConvertible, IComparable<T>, IEquatable<T> where M : PrimitiveModifier<T>
    {

        public T BaseValue;
        public T CalculatedValue;
        public List<M> modifiers = new List<M>();

        public Action OnValueChange;

        public List<M> Modifiers => modifiers;

        public Func<T, T> PostProcessor;

        public T Value
        {
            get => GetValue();
            set => SetBaseValue(value);
        }

        public T CurrentValue => GetValue();

        /// <summary>
        /// True while any enabled modifier changes the base value.
        /// </summary>
        public bool HasModifiedValue => modifiers.Exists(m => m.Enabled);

        /// <summary>
        /// The same instance can be added twice and then counts twice.
        /// </summary>
        public IModifierSource AddModifier(M mod, bool startEnabled = true)
        {
            modifiers.Add(mod);
            // One modifier points to one primitive; adding it elsewhere overwrites this link.
            mod.AffectedMod = this;
            
            if (startEnabled)
            {
                mod.Enabled = true;
            }

            MarkDirty();

            return mod.Source;
        }

        public void SetBaseValue(T val)
        {
            BaseValue = val;

            MarkDirty();
        }

        public abstract T GetValue();

        /// <summary>
        /// AffectedMod on the cleared modifiers is not reset.
        /// </summary>
        public void ClearAllModiers()
        {
            modifiers.Clear();

            MarkDirty();
        }

        public void RemoveFloatModifier(M mod)
        {
            modifiers.Remove(mod);
            mod.AffectedMod = null;

            MarkDirty();
        }

        public void SetPostProcessor(Func<T, T> pp)
        {
            PostProcessor = pp;

            MarkDirty();
        }

        public override void RemoveModsFromSource(IModifierSource source)
        {
            // Matches on Source, not InformationSource, and leaves AffectedMod set on removed
            // mods.
            modifiers.RemoveAll(m => m.Source == source);

            MarkDirty();
        }

        public void EnableModsFromSource(IModifierSource source)
        {
            foreach (var mod in modifiers)
            {
                if (mod.Source == source)
                {
                    mod.Enabled = true;
                }
            }

            MarkDirty();
        }

        /// <summary>
        /// Keeps the modifiers in the list so they can be enabled again without adding them again.
        /// </summary>
        public void DisableModsFromSource(IModifierSource source)
        {
            foreach (var mod in modifiers)
            {
                if (mod.Source == source)
                {
                    mod.Enabled = false;
                }
            }

            MarkDirty();
        }

        public override IEnumerable<PrimitiveModifier> GetAllModifiers()
        {
            return modifiers;
        }
    }
}
