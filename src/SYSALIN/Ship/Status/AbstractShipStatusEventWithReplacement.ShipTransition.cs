namespace SYSALIN.Ship.Status
{
    public abstract partial class AbstractShipStatusEventWithReplacement
    {
        /// <summary>
        /// A player came aboard: the message names the player, then the event fires.
        /// </summary>
        public void CheckShipEnterEvent(IEnvironmentalObject environmentalObject)
        {
            CheckPlayerTransition(environmentalObject);
        }

        /// <summary>
        /// A player went out of the ship: the message names the player, then the event fires.
        /// </summary>
        public void CheckShipLeaveEvent(IEnvironmentalObject environmentalObject)
        {
            CheckPlayerTransition(environmentalObject);
        }

        private void CheckPlayerTransition(IEnvironmentalObject environmentalObject)
        {
            if (environmentalObject is SYSALIN.Game.Player.Player)
            {
                ReplaceString(environmentalObject, () => CheckState(CheckResult.CheckTrue));
            }
        }
    }
}
