namespace SYSALIN.Profile
{
    public partial interface IShipLoadoutController
    {
        /// <summary>
        /// Whether any ship loadout is held.
        /// </summary>
        bool HasAnyLoadout => Loadouts != null && Loadouts.Count > 0;
    }

    public partial interface IShipLoadoutProfile
    {
        /// <summary>
        /// The key the loadout is stored under: its name, which is unique among the loadouts.
        /// </summary>
        string PrimaryKey => Description != null ? Description.Name : null;
    }
}
