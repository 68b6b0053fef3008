namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// Who holds this craft's helm, as the local player's helm ability sets it.
        /// </summary>
        public HelmOperators helmOperators = new HelmOperators();
    }

    /// <summary>
    /// The state of a craft's helm seat: whether the local player holds it (Me) and whether it is
    /// held on foot (IsInfantry) rather than flown.
    /// </summary>
    public class HelmOperators
    {
        public bool Me;
        public bool IsInfantry;

        /// <summary>
        /// The infantry helm position is open while no operator on foot holds it.
        /// </summary>
        public bool OpenInfantry => !IsInfantry;
    }
}
