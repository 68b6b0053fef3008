/*
 * Base for values that a stat mod's size can follow at runtime and that announce their own
 * changes. Init binds the value to one StatMod and its modifier, checks the modifier type and lets
 * the subclass subscribe; Destroy lets it unsubscribe, and the two must alternate. Subclasses call
 * InformValueChange when their source moves, which passes the owning mod to OnValueChange;
 * StatTagCollection.InitDynamicMod hooks CheckModValueUpdate there to sort the mod again. The
 * typed subclass supplies the value, boxed so the untyped GetValue can read it as a float.
 */
namespace Gameplay.Utilities
{
    using System;
    using UnityEngine;

    [Serializable]
    public abstract class ModDynamicValue
    {
        public bool IsInitialized { get => initialized; set => initialized = value; }
        /// <summary>
        /// Receives RuleOwner, not this object, so listeners know which mod to check again.
        /// </summary>
        public Action<StatMod> OnValueChange;

        public bool initialized;
        public PrimitiveModifier ModifierPrimitive;
        public StatMod RuleOwner;

        /// <summary>
        /// RuleOwner and ModifierPrimitive are set first because ValidateType reads the modifier,
        /// and IsInitialized turns true only after OnInitialize has run. A second call logs an
        /// error and changes nothing.
        /// </summary>
        public void Init(StatMod statMod)
        {
            if (IsInitialized)
            {
                Debug.LogError("ModDynamic Value Already Initialized!: " + statMod);
                return;
            }

            RuleOwner = statMod;
            ModifierPrimitive = statMod.Modifier;

            ValidateType();
            OnInitialize();
            IsInitialized = true;
        }

        public void Destroy()
        {
            if (!IsInitialized)
            {
                Debug.LogError("ModDynamic Value not Initialized!");
                return;
            }

            // Clearing the flag afterwards lets Init run again on the same object.
            OnDestroy();
            IsInitialized = false;
        }

        public void InformValueChange()
        {
            Debug.Log("Mod Value Changed! - " + RuleOwner.Type);

            OnValueChange?.Invoke(RuleOwner);
        }

        public virtual string Description()
        {
            return "";
        }

        /// <summary>
        /// The current value as a float, whatever the value type.
        /// </summary>
        public float GetValue() => Convert.ToSingle(GetBoxedValue());

        public abstract object GetBoxedValue();

        public abstract void RecalculateValue();
        public abstract void ValidateType();
        public abstract void OnInitialize();
        public abstract void OnDestroy();
        public abstract string DynamicValueDescription(PrimitiveModifier mod, bool negativeValueIsGood);
    }

    //T = PrimitiveModifier type - E.G. FloatModifier
    //V = Value Type - E.G. float
    [Serializable]
    public abstract class ModDynamicValue<T, V> : ModDynamicValue where T : PrimitiveModifier<V> where V : IComparable<V>
    {
        public abstract V DynamicValueBase { get; }

        public T Mod => ModifierPrimitive as T;

        public new abstract V GetValue();

        /// <summary>
        /// Boxes the typed value; the base GetValue turns that box into a float with
        /// Convert.ToSingle.
        /// </summary>
        public override object GetBoxedValue() => GetValue();

        /// <summary>
        /// Rewrites mod.Type from the amount's sign: a negative amount becomes Boost when
        /// negativeValueIsGood and Reduction otherwise, while zero or positive goes the other way.
        /// Only FloatModifier and IntModifier are handled; any other T logs an error and returns an
        /// empty string.
        /// </summary>
        public override string DynamicValueDescription(PrimitiveModifier mod, bool negativeValueIsGood)
        {
            if (typeof(T) == typeof(FloatModifier))
            {
                bool isNegative = (mod as FloatModifier).IsNegativeValue();
                if (isNegative)
                {
                    mod.Type = negativeValueIsGood ? ModifierType.Boost : ModifierType.Reduction;
                }
                else
                {
                    mod.Type = negativeValueIsGood ? ModifierType.Reduction : ModifierType.Boost;
                }

                return mod.Description(StatStructure.EStatDisplayType.Value, DynamicValueBase.GetValueInt());
            }
            else if (typeof(T) == typeof(IntModifier))
            {
                if ((mod as IntModifier).IsNegativeValue())
                {
                    mod.Type = negativeValueIsGood ? ModifierType.Boost : ModifierType.Reduction;
                }
                else
                {
                    mod.Type = negativeValueIsGood ? ModifierType.Reduction : ModifierType.Boost;
                }

                return mod.Description(StatStructure.EStatDisplayType.Value, DynamicValueBase.GetValueInt());
            }

            Debug.LogError("Unknown Dynamic Value Type! -> Override DynamicValueDescription");
            return "";
        }

        /// <summary>
        /// Compares against the exact runtime type, so a subclass of T also logs an error; a
        /// mismatch only logs, and Init carries on.
        /// </summary>
        public sealed override void ValidateType()
        {
            //Ensure Types are valid
            if (typeof(T) != ModifierPrimitive.GetType())
            {
                Debug.LogError($"DynamicModifierValue for {typeof(T)} is trying to be applied to StatMod with Modifier Type: {ModifierPrimitive.GetType()}");
            }
        }
    }
}
