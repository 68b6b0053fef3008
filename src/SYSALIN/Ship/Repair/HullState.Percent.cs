namespace SYSALIN.Ship.Repair
{
    /// <summary>
    /// The hull's health as a percentage of its max HP.
    /// </summary>
    public partial class HullState
    {
        public float health => HpFraction * 100f;

        public float percent => HpFraction * 100f;
    }
}
