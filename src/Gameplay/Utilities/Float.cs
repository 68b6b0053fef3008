namespace Gameplay.Utilities
{
    using System;
    using UnityEngine;

    [Serializable]
    public partial class FloatModifier : PrimitiveModifier<float>
    {
        /// <summary>
        /// Despite its name this is additive: RecalculateValue adds Amount to the base.
        /// </summary>
        public static FloatModifier ScalarModifier(float amount)
        {
            return new FloatModifier { Amount = amount, Type = ModifierType.PrimaryAddend };
        }

        public override string Description(StatStructure.EStatDisplayType statStructureDisplayType, int stacks = 1)
        {
            return Amount + " NO DESCRIPTION"; 
        }

        public override string FormattedValue(float val, int stacks = 1, StatStructure.EStatDisplayType statStructureDisplayType = StatStructure.EStatDisplayType.Value)
        {
            // Always shows an x prefix to two decimals. Example: 1.5 becomes x1.5; stacks are not
            // used.
            return "x" + val.ToString("0.##");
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

    [Serializable]
    public partial class ModifiableFloat : ModifiablePrimitive<float, FloatModifier>
    {
        /// <summary>
        /// How enabled modifiers combine with the base: added to it, or multiplying it.
        /// </summary>
        public enum ModOp
        {
            Add,
            Multiply
        }

        public ModOp Operation = ModOp.Add;

        /// <summary>
        /// The names of the level stats that set this value, in order.
        /// </summary>
        public string[] levelModStatStringNames = Array.Empty<string>();

        [NonSerialized] private SYSALIN.Game.SpaceObjects.Controllers.Stat[] _levelModStats;

        /// <summary>
        /// The level stats found for the names, one slot per name; empty slots are not yet
        /// looked up.
        /// </summary>
        public SYSALIN.Game.SpaceObjects.Controllers.Stat[] levelModStats
        {
            get
            {
                if (_levelModStats == null || _levelModStats.Length != ModCount)
                {
                    var resized = new SYSALIN.Game.SpaceObjects.Controllers.Stat[ModCount];
                    if (_levelModStats != null)
                    {
                        Array.Copy(_levelModStats, resized, Math.Min(_levelModStats.Length, resized.Length));
                    }

                    _levelModStats = resized;
                }

                return _levelModStats;
            }
        }

        /// <summary>
        /// How many level stats set this value.
        /// </summary>
        public int ModCount => levelModStatStringNames?.Length ?? 0;

        public ModifiableFloat()
        {
        }

        public ModifiableFloat(float baseValue)
        {
            SetBaseValue(baseValue);
        }

        public ModifiableFloat(float baseValue, ModOp operation) : this(baseValue)
        {
            Operation = operation;
        }

        /// <summary>
        /// The name the stat is known by to modifiers that name it, such as profile upgrades.
        /// </summary>
        public string StatName;

        public ModifiableFloat(string statName, float baseValue) : this(baseValue)
        {
            StatName = statName;
        }

        /// <summary>
        /// A named stat registered in the collection under its name's hash.
        /// </summary>
        public ModifiableFloat(StatCollection stats, string statName, float baseValue) : this(statName, baseValue)
        {
            var self = this;
            stats?.RegisterStat(statName.GetHashCode(), ref self);
        }

        /// <summary>
        /// Multiplies the base value; a multiplying float whose base is still unset takes the
        /// factor as its base.
        /// </summary>
        public void Mul(float factor)
        {
            SetBaseValue(Operation == ModOp.Multiply && BaseValue == 0f ? factor : BaseValue * factor);
        }

        /// <summary>
        /// The value with its enabled modifiers applied.
        /// </summary>
        public float ModifiedValue => GetValue();

        /// <summary>
        /// The ability whose modifiers this value carries, as set from ClearAbility.
        /// </summary>
        [NonSerialized] public IModifierSource AbilityReference;

        /// <summary>
        /// Drops the modifiers that the ability put on this value and hands the ability back, so it
        /// can be kept as the value's new AbilityReference.
        /// </summary>
        public IModifierSource ClearAbility(IModifierSource ability)
        {
            if (ability != null)
            {
                RemoveModsFromSource(ability);
            }

            return ability;
        }

        [NonSerialized] private IModifierSource _primaryModSource;

        /// <summary>
        /// Makes the mod this value's primary one: the modifiers of the previous primary mod are
        /// taken off and the mod's modifier is added, with the mod as its source.
        /// </summary>
        public void SetPrimaryModSource(StatMod mod)
        {
            if (_primaryModSource != null)
            {
                RemoveModsFromSource(_primaryModSource);
                _primaryModSource = null;
            }
            if (mod?.Modifier == null)
            {
                return;
            }
            mod.Modifier.Source = mod;
            AddModifier(mod.Modifier);
            _primaryModSource = mod;
        }

        /// <summary>
        /// Takes off the modifiers of the source; it stops being the primary one if it was.
        /// </summary>
        public void RemovePrimaryModSource(IModifierSource source)
        {
            RemoveModsFromSource(source);
            if (_primaryModSource == source)
            {
                _primaryModSource = null;
            }
        }

        public static implicit operator ModifiableFloat(float defaultValue)
        {
            return new ModifiableFloat(defaultValue);
        }

        public static implicit operator float(ModifiableFloat x)
        {
            return x.GetValue();
        }

        /// <summary>
        /// Sum of enabled amounts plus base (with ModOp.Multiply: base times their product), then the
        /// optional post processor. Example (Add): base 10,
        /// mods +2 and -3 (one disabled +5) gives 9.
        /// </summary>
        public override void RecalculateValue()
        {
            float oldValue = CalculatedValue;

            float absolute = 0f;
            float factor = 1f;
            float? setTo = null;
            float kindFactor = 1f;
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
                    absolute += mod.Amount;
                    factor *= mod.Amount;
                }
            }

            float finalValue = setTo ?? (Operation == ModOp.Multiply ? BaseValue * factor : BaseValue + absolute) * kindFactor;

            if (PostProcessor != null)
            {
                CalculatedValue = PostProcessor(finalValue);
            }
            else
            {
                CalculatedValue = finalValue;
            }

            // Exact comparison, so any tiny float drift still raises OnValueChange.
            if (oldValue != CalculatedValue)
            {
                OnValueChange?.Invoke();
            }
        }

        public override float GetValue()
        {
            // Lazy: stays stale until a read, so OnValueChange fires on read, not when a mod is
            // added.
            if (RequiresRecalculation)
            {
                RecalculateValue();
                RequiresRecalculation = false;
            }

            return CalculatedValue;
        }

        public override void AddModifier(PrimitiveModifier mod, bool startEnabled = true)
        {
            if (mod is FloatModifier localMod)
            {
                // Calls the typed overload, not this one, since localMod is a FloatModifier.
                AddModifier(localMod, startEnabled);
            }
            else
            {
                Debug.LogError($"Trying to assign {mod.GetType()} to Float");
            }
        }

        //Custom
        public static float operator *(ModifiableFloat a, float b)
        {
            return a.GetValue() * b;
        }

        public static float operator *(float a, ModifiableFloat b)
        {
            return b.GetValue() * a;
        }

        public static float operator /(ModifiableFloat a, float b)
        {
            return a.GetValue() / b;
        }

        public static float operator /(float a, ModifiableFloat b)
        {
            return a / b.GetValue();
        }

        public static float operator +(ModifiableFloat a, float b)
        {
            return a.GetValue() + b;
        }

        public static float operator +(float a, ModifiableFloat b)
        {
            return a + b.GetValue();
        }

        public static float operator -(ModifiableFloat a, float b)
        {
            return a.GetValue() - b;
        }

        public static float operator -(float a, ModifiableFloat b)
        {
            return a - b.GetValue();
        }
    }
}
