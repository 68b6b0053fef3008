/// <summary>
/// The fabricator chamber's activation sound for tier 2.
/// </summary>
public class INT_Fabrication_ActivateTier2 : OneShotAudioEvent<INT_Fabrication_ActivateTier2>
{
    public override string Path => "event:/INT/Fabrication/ActivateTier2";
}
