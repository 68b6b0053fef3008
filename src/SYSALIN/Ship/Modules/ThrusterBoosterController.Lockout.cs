namespace SYSALIN.Ship.Modules
{
    public partial class ThrusterBoosterController
    {
        private ThrusterBoosterLockoutController _lockout;

        /// <summary>
        /// Tells when every booster of this controller has been used up; made on first use.
        /// </summary>
        public ThrusterBoosterLockoutController _lockoutController => _lockout ??= new ThrusterBoosterLockoutController(this);
    }
}
