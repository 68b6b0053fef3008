using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    public partial class FlyAwayStateLogic
    {
        /// <summary>
        /// Turns away from where the player ship is now and notes when the flight began.
        /// </summary>
        private void TurnAwayFromPlayer()
        {
            directionOppositeToPlayer = (ThisShipPosition - PlayerShipPosition).normalized;
            logicEnterTime = Time.time;
        }

        private Vector3 RandomPointInUnitSphere()
        {
            return Random.insideUnitSphere;
        }
    }
}
