namespace Gameplay.Utilities
{
    public partial class ModifiableFloat
    {
        /// <summary>
        /// Adds a flat mod of the amount to this value and hands it back, so the caller can take it
        /// off again or put it on other values.
        /// </summary>
        public StatMod AddMod(float amount)
        {
            var mod = new StatMod(StatTypeId, StatModType.Flat, amount, null);
            mod.Modifier.Source = mod;
            AddModifier(mod.Modifier);
            return mod;
        }
    }
}
