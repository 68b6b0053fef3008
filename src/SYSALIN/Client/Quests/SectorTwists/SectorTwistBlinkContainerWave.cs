namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// The survival wave twist whose HUD containers blink; its label keeps no tip context.
    /// </summary>
    public class SectorTwistBlinkContainerWave : SectorTwist
    {
    }
}
