using FMODUnity;

/// <summary>
/// The game's named sound events.
/// </summary>
public class SoundBank
{
    public static SoundBank Instance { get; } = new SoundBank();

    public EventReference AlloyHit5 = EventReference.Find("event:/SFX/Alloy/AlloyHit5");
    public EventReference FabricatorUpgrade = EventReference.Find("event:/SFX/Fabricator/Upgrade");
}
