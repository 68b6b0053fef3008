using Gameplay.Utilities;

public partial class StatMod
{
    /// <summary>
    /// The stat value this modifier changes, when it is a float stat; null before the modifier is applied.
    /// </summary>
    public ModifiableFloat Original => Mod?.AffectedMod as ModifiableFloat;
}
