using SYSALIN.Objects;
using SYSALIN.Ship.Status;

namespace SYSALIN.Space
{
    public partial class PlayerControlledShip : DamageableShipObject
    {
        /// <summary>
        /// Writes the message to the ship's log.
        /// </summary>
        public void AddMessageToShipLog(string message)
        {
            ShipLogUtilities.WriteToLog(message);
        }
    }
}
