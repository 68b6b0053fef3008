namespace SYSALIN.Ship.Hull
{
    public partial class ShipHull
    {
        /// <summary>
        /// The hull's homunculus and biomass socket; null when it has none.
        /// </summary>
        public HomunculusAndBiomassSocket homunculusAndBiomassSocket => GetComponentInChildren<HomunculusAndBiomassSocket>();
    }
}
