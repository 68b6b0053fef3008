using Gameplay.Utilities;

namespace SYSALIN.Space
{
    /// <summary>
    /// One modifiable ship value (starting at 1) that several sources modify, each removable by
    /// its source.
    /// </summary>
    public class ShipModifierChannel
    {
        public readonly ModifiableFloat Modifiable = new ModifiableFloat(1f);

        public float Value => Modifiable.Value;

        public void AddModifier(IModifierSource source, FloatModifier modifier)
        {
            modifier.Source = source;
            Modifiable.AddModifier(modifier);
        }

        public void RemoveModifier(IModifierSource source)
        {
            Modifiable.RemoveModsFromSource(source);
        }
    }
}
