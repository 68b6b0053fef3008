/*
 * Status event that fires through the controller on orbit changes, ignoring the first one it
 * receives.
 */
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;

namespace SYSALIN.Ship.Status
{
    public class TravelDestinationEvent : AbstractShipStatusEvent
    {
        public bool _initialized;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
        }

        public void OnSpaceObjectOrbitChanged(GameSessionSector sector, OrbitObject oo)
        {
            // The first call only sets _initialized and returns; every later call fires.
            if (_initialized == false)
            {
                _initialized = true;
                return;
            }
            
            shipStatusNotificationController.Fire(this);
        }
    }
}
