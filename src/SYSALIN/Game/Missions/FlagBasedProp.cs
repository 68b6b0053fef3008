namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Switches for optional diagnostics: whether mission steps are profiled.
    /// </summary>
    public class FlagBasedProp
    {
        public static FlagBasedProp I = new FlagBasedProp();

        public bool useMissionInfo;
    }
}
