namespace Gameplay.Utilities
{
    using System;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Int is meant to be used as discrete values.
    ///
    /// E.G.
    /// Health,
    /// Oxygen (per second),
    /// Speed
    ///
    /// NOT
    /// Float is meant to be used as indiscrete values
    ///
    /// E.G.
    /// Oxygen Percentage
    ///
    /// Int handles your base cost, or anything that directly maps to wherever your box starts
    /// </summary>
    [Serializable]
    public partial class IntModifier : PrimitiveModifier<int>
    {
        public override string Description(StatStructure.EStatDisplayType statStructureDisplayType, int stacks = 1)
        {
            return Amount + " NO DESCRIPTION"; 
        }

        public override string FormattedValue(int val, int stacks = 1, StatStructure.EStatDisplayType statStructureDisplayType = StatStructure.EStatDisplayType.Value)
        {
            // With Reduction the sign is - for zero or positive stacks; any other type flips it.
            var sign = Type == ModifierType.Reduction ? (stacks < 0 ? "+" : "-") : (stacks < 0 ? "-" : "+");

            int scaledValue = val;

            // Example: val 4 with stacks -3 gives 12 with its sign from the line above.
            scaledValue *= Mathf.Abs(stacks);

            return $"{sign}{scaledValue}";
        }

        [NonSerialized] private ModifiableInt _valueSource;

        /// <summary>
        /// Makes the amount follow the value: it takes the value now and again at each change.
        /// </summary>
        public void SetSource(ModifiableInt valueSource)
        {
            RemoveSource();
            _valueSource = valueSource;
            if (valueSource != null)
            {
                valueSource.OnValueChange += FollowSource;
                Amount = valueSource.GetValue();
                AffectedMod?.MarkDirty();
            }
        }

        /// <summary>
        /// Stops following the value; the amount goes back to 0.
        /// </summary>
        public void RemoveSource()
        {
            if (_valueSource != null)
            {
                _valueSource.OnValueChange -= FollowSource;
                _valueSource = null;
            }
            Amount = 0;
            AffectedMod?.MarkDirty();
        }

        private void FollowSource()
        {
            Amount = _valueSource.CalculatedValue;
            AffectedMod?.MarkDirty();
        }

        public override bool IsPositiveValue()
        {
            return Amount > 0;
        }

        public override bool IsNegativeValue()
        {
            return Amount < 0;
        }
    }

    /// <summary>
    /// Intended for discrete (integer,549,102,44) values! 
    /// 
    /// HP 53/98
    /// 12 Oxygen Per Second
    /// xx Ammo
    /// 
    /// Float is intended for indiscrete (per use) - e.g. 
    /// 
    /// 100% Oxygen used per second (of higher baser - int)
    /// 
    /// Clamping/Step Increments
    /// Ints when modified, have to result in integers
    /// 
    /// Modifications to an int YOU WANT A CLAMP through the step increment
    /// 
    /// </summary>
    [Serializable]
    public class ModifiableInt : ModifiablePrimitive<int, IntModifier>
    {
        public ModifiableInt()
        {
        }

        public ModifiableInt(int baseValue)
        {
            SetBaseValue(baseValue);
        }

        public void RegisterOnIntChange(Action onChange)
        {
            OnValueChange += onChange;
        }

        public void UnregisterOnIntChange(Action onChange)
        {
            OnValueChange -= onChange;
        }

        /// <summary>
        /// Raised whenever the value changes.
        /// </summary>
        public event Action Event
        {
            add => OnValueChange += value;
            remove => OnValueChange -= value;
        }

        public static implicit operator ModifiableInt(int defaultValue)
        {
            return new ModifiableInt(defaultValue);
        }

        /// <summary>
        /// Explicit, unlike the float version, so the int read is visible at call sites.
        /// </summary>
        public static explicit operator int(ModifiableInt x)
        {
            return x.GetValue();
        }

        public override void RecalculateValue()
        {
            int oldValue = CalculatedValue;

            int absolute = 0;
            int? setTo = null;
            int kindFactor = 1;
            foreach (var mod in modifiers)
            {
                if (mod.Enabled && mod.Type == ModifierType.Set)
                {
                    setTo = mod.Amount;
                }
                else if (mod.Enabled && mod.Type == ModifierType.Multiply)
                {
                    kindFactor *= mod.Amount;
                }
                else if (mod.Enabled)
                {
                    // Can overflow int with no check.
                    absolute += mod.Amount;
                }
            }

            int finalValue = setTo ?? (BaseValue + absolute) * kindFactor;

            if (PostProcessor != null)
            {
                CalculatedValue = PostProcessor(finalValue);
            }
            else
            {
                CalculatedValue = finalValue;
            }

            if (oldValue != CalculatedValue)
            {
                OnValueChange?.Invoke();
            }
        }

        public override int GetValue()
        {
            if (RequiresRecalculation)
            {
                RecalculateValue();
                RequiresRecalculation = false;
            }

            return CalculatedValue;
        }

        public int GetPositiveModifiersValue()
        {
            // Sums all amounts, disabled ones included, and only drops a negative total. Example:
            // base 10, mods +5 and -8 gives 10.
            return BaseValue + modifiers.Select(f => f.Amount).Sum().Apply(x => x > 0 ? x : 0);
        }

        public override void AddModifier(PrimitiveModifier mod, bool startEnabled = true)
        {
            if (mod is IntModifier localMod)
            {
                AddModifier(localMod, startEnabled);
            }
            else
            {
                Debug.LogError($"Trying to assign {mod.GetType()} to Int");
            }
        }
    }
}
