namespace SYSALIN.Game.Scenarios
{
    public partial class Classifier
    {
        /// <summary>
        /// The index of the sector the classifier was made for; -1 for none.
        /// </summary>
        public int SectorId => Sector != null ? Sector.SectorIndex : -1;
    }
}
