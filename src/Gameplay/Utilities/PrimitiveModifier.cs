namespace Gameplay.Utilities
{
    using System;
    using UnityEngine;

    //Base class for value types
    public abstract partial class PrimitiveModifier
    {
        [NonSerialized] public IModifierSource Source;
        [NonSerialized] public IModifierSource InformationSource;
        [NonSerialized] public ModifiablePrimitive AffectedMod;
        
        /// <summary>
        /// Starts off; AddModifier enables it unless told not to.
        /// </summary>
        [NonSerialized] public bool Enabled = false;

        public ModifierType Type;

        public abstract string Description(StatStructure.EStatDisplayType statStructureDisplayType, int stacks = 1);
        
        public abstract bool IsPositiveValue();
        public abstract bool IsNegativeValue();

        /// <summary>
        /// How the modifier combines with the stat, as the stat lists show it.
        /// </summary>
        public enum Operation
        {
            Flat,
            Multiply
        }

        private string _name;

        /// <summary>
        /// The label the modifier is listed under: the name given, else its source's.
        /// </summary>
        public string name
        {
            get => _name ?? (InformationSource ?? Source)?.ToString() ?? Type.ToString();
            set => _name = value;
        }

        /// <summary>
        /// The unit written after the value.
        /// </summary>
        [NonSerialized] public string statName = "";

        /// <summary>
        /// How the value is shown: 0 percent (or plain for bounding boxes), 1 plain, 2 percent.
        /// </summary>
        [NonSerialized] public int statType;

        public Operation operation =>
            Type == ModifierType.AdditiveMultiplier || Type == ModifierType.ExponentialMultiplier
                ? Operation.Multiply
                : Operation.Flat;

        /// <summary>
        /// The value this modifier changes.
        /// </summary>
        public ModifiablePrimitive parent => AffectedMod;

        /// <summary>
        /// The amount as a float.
        /// </summary>
        public abstract float value { get; }

        public bool IsDescriptive()
        {
            if (Source != null && Source is ItemBuilderRecipe rez)
            {
                // Throws if GridAssignment is null; only a recipe source can be descriptive.
                return rez.GridAssignment.name != "HDD";
            }

            return false;
        }
    }

    //Base class for value types
    [Serializable]
    public abstract class PrimitiveModifier<T> : PrimitiveModifier
    {
        public T Amount;

        public override float value => Convert.ToSingle(Amount);

        public abstract string FormattedValue(T val, int stacks = 1, StatStructure.EStatDisplayType statStructureDisplayType = StatStructure.EStatDisplayType.Value);

    }
}
