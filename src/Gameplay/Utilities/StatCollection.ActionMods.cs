namespace Gameplay.Utilities
{
    public partial class StatCollection
    {
        /// <summary>
        /// Takes out what was registered with the mod: every modifier of the mod's source.
        /// </summary>
        public void RemoveStatCollection(StatMod mod)
        {
            if (mod?.Source != null)
            {
                RemoveModifier(mod.Source);
            }
        }
    }
}
