public partial class CharacterAtmosphericDataTracker
{
    private static CharacterAtmosphericDataTracker _instance;

    /// <summary>
    /// The tracker in the scene (the local character's), or null.
    /// </summary>
    public static CharacterAtmosphericDataTracker Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CharacterAtmosphericDataTracker>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// True while tracking finds no oxygen around the character.
    /// </summary>
    public bool IsAffectedByAirLossEffect => Enabled && AtmosphereDataTrackingEnabled && AtmosphericOxygenExposurePerSecond <= 0f;
}
