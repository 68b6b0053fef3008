namespace SYSALIN.Client.Player
{
    /// <summary>
    /// What the end-of-run metrics read from a player's controller: this player's own share of the
    /// alloys and biomass collected.
    /// </summary>
    public partial class PlayerController
    {
        public int OwnedPartOfAlloys;

        public int OwnedPartOfBiomass;
    }
}
