using FMODUnity;

/// <summary>
/// Plays the interface's sound effects through FMOD: named UI events by their event path, and
/// event references as one-shots.
/// </summary>
public static class SFXManager
{
    /// <summary>
    /// The interface's sound events; each plays the FMOD event "event:/UI/" plus its name.
    /// </summary>
    public enum SFXEvent
    {
        Biometric_Equipped_Loadout_Switched,
        Biometric_Loadout_Item_Expansion,
        Biometric_Loadout_Item_Unequip,
        Biometric_Loadout_Item_Model_Change,
        Biometric_Loadout_Item_Studied,
        Biometric_Loadout_Item_Redeployed,
        Biometric_Loadout_Item_Renewed,
        Biometric_Loadout_Item_Disposed,
        Biometric_Loadout_Item_Deployed
    }

    public const string EventPathPrefix = "event:/UI/";

    /// <summary>
    /// The last event played, for whoever shows or tests the interface's sounds.
    /// </summary>
    public static SFXEvent? LastPlayed { get; private set; }

    public static string GetEventPath(SFXEvent sfxEvent) => EventPathPrefix + sfxEvent;

    public static void PlaySound(SFXEvent sfxEvent)
    {
        LastPlayed = sfxEvent;
        RuntimeManager.PlayOneShot(GetEventPath(sfxEvent));
    }

    public static void PlaySoundOneShot(EventReference eventReference)
    {
        RuntimeManager.PlayOneShot(eventReference);
    }
}
