using Gameplay.Utilities;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A stat mod that adds one number to a stat; with an ability reference set, the number
    /// follows the ability's value.
    /// </summary>
    public class ScalarStatMod : StatMod
    {
        private ScalarAbilityReference _abilityReference;

        /// <summary>
        /// The stat the mod changes.
        /// </summary>
        public Gameplay.StatType Target
        {
            get => (Gameplay.StatType)Type;
            set => Type = (int)value;
        }

        public ScalarAbilityReference AbilityReference
        {
            get => _abilityReference;
            set
            {
                _abilityReference = value;
                if (value != null)
                {
                    SetAmount(value.Value);
                }
            }
        }

        /// <summary>
        /// Sets the number the mod adds, creating its scalar modifier when it has none.
        /// </summary>
        public void SetAmount(float amount)
        {
            if (Mod is FloatModifier modifier)
            {
                modifier.Amount = amount;
            }
            else
            {
                Mod = FloatModifier.ScalarModifier(amount);
            }
        }
    }
}
