namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// Takes the module's effect away from the ship by switching the module off.
        /// </summary>
        public void DeactivateFromShip(SYSALIN.Space.PlayerControlledShip ship)
        {
            SetPowerState(false);
        }

        /// <summary>
        /// Gives the ship the module's effect again by switching the module on.
        /// </summary>
        public void ApplyEffectToShip(SYSALIN.Space.PlayerControlledShip ship)
        {
            SetPowerState(true);
        }
    }
}
