namespace SYSALIN.Ship.Modules
{
    public partial class ThrusterBooster
    {
        /// <summary>
        /// Whether the booster passes power on: it does while its drain is powered.
        /// </summary>
        public bool TransmitPower => localPowerDrain != null && IsPowered();

        /// <summary>
        /// Skips the charging time: the booster stands charged at once.
        /// </summary>
        public void SetChargedImmediate()
        {
            ChargeTimer = 0f;
            ChangeState(ThrusterBoosterState.Charged);
        }
    }
}
