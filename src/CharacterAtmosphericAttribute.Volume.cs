public abstract partial class CharacterAtmosphericAttribute
{
    /// <summary>
    /// The atmosphere of the room the character is in; null while it is in none.
    /// </summary>
    public AtmosphericVolume currentAtmosphericVolume =>
        AtmosphereTracker != null && AtmosphereTracker.Room != null ? new AtmosphericVolume(AtmosphereTracker.AtmosphereData) : null;
}
