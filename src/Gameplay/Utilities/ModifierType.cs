namespace Gameplay.Utilities
{
    public enum ModifierType
    {
        /// <summary>
        /// Explicit values 0 to 3 are what gets stored; keep them fixed.
        /// </summary>
        AdditiveMultiplier  = 0,
        ExponentialMultiplier = 1,
        PrimaryAddend = 2,
        SecondaryAddend = 3,

        /// <summary>
        /// Description directions that dynamic values set from the sign of the amount.
        /// </summary>
        Boost = 4,
        Reduction = 5,

        /// <summary>
        /// Added to the value.
        /// </summary>
        Flat = 6,

        /// <summary>
        /// Multiplies the value.
        /// </summary>
        Multiply = 7,

        /// <summary>
        /// Replaces the value.
        /// </summary>
        Set = 8
    }
}
