namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// The tags the galactic hub marks weapon targets and objective highlights with.
    /// </summary>
    public class GalacticHubTagTypesList
    {
        public static GalacticHubTagTypesList Instance = new GalacticHubTagTypesList();

        public Gameplay.Tags.CsTag WeaponTarget;
        public Gameplay.Tags.CsTag ObjectiveHighlight;
    }
}
