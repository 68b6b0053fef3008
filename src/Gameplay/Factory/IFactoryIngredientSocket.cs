using SYSALIN.Objects;

namespace Gameplay.Factory
{
    /// <summary>
    /// A socket of the fabricator that takes an ingredient or the alloy paid for a print.
    /// </summary>
    public interface IFactoryIngredientSocket
    {
        /// <summary>
        /// The carryable in the socket; none while it is empty.
        /// </summary>
        CarryableObject CarryableObject { get; }

        /// <summary>
        /// What the socket carries.
        /// </summary>
        FactoryIngredient Carryable { get; }
    }
}
