namespace SYSALIN.Ship.Shield
{
    public partial class ShieldSystem
    {
        /// <summary>
        /// The direction the shield system covers now, as last set.
        /// </summary>
        public ShieldDirection CurrentDirection { get; set; }
    }
}
