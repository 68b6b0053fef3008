using Gameplay.Atmosphere;

public partial class CharacterAtmosphericDataTracker
{
    /// <summary>
    /// The atmosphere at the character now.
    /// </summary>
    public AtmosphereValues Current => AtmosphereData;
}
