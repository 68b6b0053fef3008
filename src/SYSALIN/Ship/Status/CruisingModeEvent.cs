/*
 * Fires whenever a cruising mode status change matches the configured status.
 */
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// Lets designers create instances as assets from the editor menu.
    /// </summary>
    [CreateAssetMenu(menuName = "ScriptableObjects/ShipStatusEvents/" + nameof(CruisingModeEvent), fileName = nameof(CruisingModeEvent), order = 10)]
    public class CruisingModeEvent : AbstractShipStatusEvent
    {
        [SerializeField] public CruisingModeStatus cruisingStatus = CruisingModeStatus.Uninteruppted;
         
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            mb.OnCruisingModeStatusChanged.Listen(OnCruisingModeStatusChanged, _listeners);

            base.Setup(mb, vb);
        }

        public void OnCruisingModeStatusChanged(PlayerControlledShip playerShip, CruisingModeStatus cruisingModeStatus)
        {
            // The reporting ship is not compared, so a report from any ship counts.
            if (cruisingModeStatus != cruisingStatus)
                return;

            Fire();
        }
    }
}
