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

        /// <summary>
        /// The stat type the value was registered under in a stat collection; -1 before that.
        /// </summary>
        [NonSerialized] public int StatTypeId = -1;

        public abstract void RecalculateValue();

        public abstract void AddModifier(PrimitiveModifier mod, bool startEnabled = true);
        public abstract void RemoveModsFromSource(IModifierSource source);

        public void MarkDirty()
        {
            RequiresRecalculation = true;
        }

        public abstract IEnumerable<PrimitiveModifier> GetAllModifiers();

        /// <summary>
        /// The base value as an int, before modifiers.
        /// </summary>
        public abstract int StartingValue { get; }

        /// <summary>
        /// The current value as a float.
        /// </summary>
        public abstract float value { get; }

        private Action<ModifiablePrimitive> _onBuff;
        private bool _watchingValue;

        /// <summary>
        /// Raised with this primitive whenever its value changes.
        /// </summary>
        public event Action<ModifiablePrimitive> OnBuff
        {
            add
            {
                if (!_watchingValue)
                {
                    _watchingValue = true;
                    WatchValue(() => _onBuff?.Invoke(this));
                }

                _onBuff += value;
            }
            remove => _onBuff -= value;
        }

        /// <summary>
        /// Calls the action after each change of the value.
        /// </summary>
        protected abstract void WatchValue(Action onChange);

        /// <summary>
        /// A copy with the same base value, post processor and modifiers (the modifier objects
        /// are shared) but none of the listeners.
        /// </summary>
        public T Copy<T>() where T : ModifiablePrimitive
        {
            var copy = (ModifiablePrimitive)MemberwiseClone();
            copy._onBuff = null;
            copy._watchingValue = false;
            copy.DetachCopy();
            return (T)copy;
        }

        /// <summary>
        /// Gives a fresh copy its own lists and drops the listeners it took over.
        /// </summary>
        protected virtual void DetachCopy()
        {
        }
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

        protected override void WatchValue(Action onChange)
        {
            OnValueChange += onChange;
        }

        protected override void DetachCopy()
        {
            modifiers = new List<M>(modifiers);
            PermanentMods = new List<M>(PermanentMods);
            OnValueChange = null;
            _onValueChanged = null;
        }

        public override int StartingValue => Convert.ToInt32(BaseValue);

        public override float value => Convert.ToSingle(GetValue());

        /// <summary>
        /// Modifiers that stay for the object's whole life, as opposed to timed ones.
        /// </summary>
        public List<M> PermanentMods = new List<M>();

        private UnityEngine.Events.UnityEvent _onValueChanged;

        /// <summary>
        /// OnValueChange as a UnityEvent for listeners that add and remove themselves.
        /// </summary>
        public UnityEngine.Events.UnityEvent OnValueChanged
        {
            get
            {
                if (_onValueChanged == null)
                {
                    _onValueChanged = new UnityEngine.Events.UnityEvent();
                    OnValueChange += _onValueChanged.Invoke;
                }

                return _onValueChanged;
            }
        }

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

        /// <summary>
        /// Makes a modifier of the given kind and amount under a name (or a source), keeps it
        /// in the group given and adds it.
        /// </summary>
        public M AddModifier(object source, ModifierType type, T amount, List<M> group, int order = 0, bool startEnabled = true)
        {
            M mod = Activator.CreateInstance<M>();
            mod.Amount = amount;
            mod.Type = type;
            mod.Source = source as IModifierSource;
            mod.name = source as string ?? source?.ToString();
            if (group != null && !ReferenceEquals(group, modifiers))
            {
                group.Insert(Mathf.Clamp(order, 0, group.Count), mod);
            }

            AddModifier(mod, startEnabled);
            return mod;
        }

        /// <summary>
        /// Removes every modifier listed under the name.
        /// </summary>
        public void Remove(string modifierName)
        {
            PermanentMods.RemoveAll(m => m.name == modifierName);
            modifiers.RemoveAll(m => m.name == modifierName);

            MarkDirty();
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
