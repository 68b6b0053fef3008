namespace Gameplay.Utilities
{
    public partial class FloatModifier
    {
        public FloatModifier()
        {
        }

        /// <summary>
        /// A modifier that combines <paramref name="amount"/> with the stat by
        /// <paramref name="operation"/>.
        /// </summary>
        public FloatModifier(ModifierOperation operation, float amount)
        {
            Type = ToModifierType(operation);
            Amount = amount;
        }

        /// <summary>
        /// The amount, settable.
        /// </summary>
        public new float value
        {
            get => Amount;
            set => Amount = value;
        }
    }

    public partial class IntModifier
    {
        public IntModifier()
        {
        }

        public IntModifier(ModifierOperation operation, int amount)
        {
            Type = ToModifierType(operation);
            Amount = amount;
        }

        public new int value
        {
            get => Amount;
            set => Amount = value;
        }
    }

    public abstract partial class PrimitiveModifier
    {
        /// <summary>
        /// How a modifier made by the console combines with its stat: a sum adds to the base.
        /// </summary>
        public enum ModifierOperation
        {
            Sum,
            Multiply
        }

        protected static ModifierType ToModifierType(ModifierOperation operation) =>
            operation == ModifierOperation.Sum ? ModifierType.PrimaryAddend : ModifierType.AdditiveMultiplier;
    }
}
