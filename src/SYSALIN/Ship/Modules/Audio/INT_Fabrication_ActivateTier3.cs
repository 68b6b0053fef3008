/// <summary>
/// The fabricator chamber's activation sound for tier 3.
/// </summary>
public class INT_Fabrication_ActivateTier3 : OneShotAudioEvent<INT_Fabrication_ActivateTier3>
{
    public override string Path => "event:/INT/Fabrication/ActivateTier3";
}
