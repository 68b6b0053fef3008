using SYSALIN.Objects;

namespace Gameplay.Factory
{
    /// <summary>
    /// An ingredient as a fabricator socket carries it: the carryable object itself.
    /// </summary>
    public class FactoryIngredient
    {
        public readonly CarryableObject Carriable;

        public FactoryIngredient(CarryableObject carriable)
        {
            Carriable = carriable;
        }
    }
}
