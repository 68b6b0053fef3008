namespace Gameplay.Utilities
{
    using System;
    using UnityEngine;

    //Base class for value types
    public abstract class PrimitiveModifier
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

        public abstract string FormattedValue(T val, int stacks = 1, StatStructure.EStatDisplayType statStructureDisplayType = StatStructure.EStatDisplayType.Value);

    }
}
