namespace SYSALIN.Ship.Shield
{
    public partial class ShieldDamagable
    {
        private ShieldHull _hull;

        /// <summary>
        /// The segment's own hit-point pool: the shield HP, at most its full absorption.
        /// </summary>
        public ShieldHull Hull => _hull ??= new ShieldHull(this);
    }
}
