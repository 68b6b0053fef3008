namespace SYSALIN.Space
{
    /// <summary>
    /// The crew ship's record of a survivor run in the tunnel: started once the run counts waves.
    /// </summary>
    public class SurvivorTunnelStat : ShipSubsystem
    {
        public bool IsStarted => SurvivorQuestManager.Instance != null && SurvivorQuestManager.Instance.waveCount > 0;
    }
}
