/*
 * Turns one referenced ship module on or off, or only changes its power-on-after-docking setting,
 * and then brings every capability the reference exposes into line with turnOn. Carryable sockets
 * are made operational and routable or are locked and closed, reactor and cooling modules are
 * asked to start, storages are emptied, and railgun-type turrets lose their target pairings when
 * turning off. Each capability is reached through an as* accessor on CsObjectReference and handled
 * only when that accessor is non-null, so one module can pass through several branches.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Ship.Modules;
using Code.Utilities.Attributes;
using Gameplay;
using UI;
using UnityEngine;


namespace SYSALIN.Game.Scenarios.Actions
{
    [System.Serializable]
    public class SetModuleState : AbstractScenarioClassifierAction
    {
        #region Inspector
        /// <summary>
        /// Scene reference resolved through typed accessors; when it is null, Invoke does nothing.
        /// </summary>
        [SerializeField] public CsObjectReference moduleTarget;
        [BoolToggleButtons("On", "Off")] [SerializeField] public bool turnOn;
        /// <summary>
        /// When set, Invoke leaves the power state alone and only writes autoTurnOnSetting into
        /// PowerOnAfterDocking.
        /// </summary>
        [BoolToggleSingleButton] [SerializeField] public bool toggleAutoPowerOn;
        [BoolToggleButtons("Set to On", "Set to Off")] [SerializeField] public bool autoTurnOnSetting;
        #endregion Inspector

        #region IClassifierAction
        public override void Invoke(Classifier.ClassifierContext context)
        {
            if (moduleTarget == null)
                return;

            // The nested if/else pairs as follows: without toggleAutoPowerOn, turnOn picks TurnOn
            // or TurnOffNonRecursive; with it, PowerOnAfterDocking takes the value of
            // autoTurnOnSetting. The socket and module steps below run in both cases and still
            // follow turnOn.
            if (!toggleAutoPowerOn)
                if (turnOn)
                    moduleTarget.asBeginDockingModule.TurnOn();
                else
                    moduleTarget.asBeginDockingModule.TurnOffNonRecursive();
            else
                if (autoTurnOnSetting)
                moduleTarget.asBeginDockingModule.PowerOnAfterDocking = true;
            else moduleTarget.asBeginDockingModule.PowerOnAfterDocking = false;

            // Fabricator speed is reset to the base constant whether the module is turned on or
            // off.
            if (moduleTarget.asFabricator != null)
                moduleTarget.asFabricator.operationSpeed = SimulationConstants.FABRICATOR_BASE_OPERATION_SPEED;

            if(moduleTarget.asCarryableStorageModule != null)
            {
                foreach(var socket in moduleTarget.asCarryableStorageModule.carryablesSockets)
                {
                    socket.SetSocketState(turnOn ? Gameplay.Carryables.SocketState.Operational : Gameplay.Carryables.SocketState.Locked);
                    // 0b11 sets both low route flag bits when turning on and 0b00 clears them when
                    // turning off; the same pattern repeats for the sockets below.
                    socket.SetInputOutputFlags((Gameplay.Carryables.DockInputOutputRouteFlags)(turnOn ? 0b11 : 0b00));
                    socket.ChangeShouldRefreshOptions();
                }
            }

            // Every inventory of an FPS storage module gets the same socket treatment as the
            // carryable storage sockets.
            if (moduleTarget.asFPSStorageModule != null)
                foreach (var inventory in moduleTarget.asFPSStorageModule.GetInventories())
                    foreach (var socket in inventory.carryablesSockets)
                    {
                        socket.SetSocketState(turnOn ? Gameplay.Carryables.SocketState.Operational : Gameplay.Carryables.SocketState.Locked);
                        socket.SetInputOutputFlags((Gameplay.Carryables.DockInputOutputRouteFlags)(turnOn ? 0b11 : 0b00));
                        socket.ChangeShouldRefreshOptions();
                    }

            if(moduleTarget.asCarryableConsumingModule != null)
            {
                var consumerSocket = moduleTarget.asCarryableConsumingModule.socket;
                consumerSocket.SetSocketState(turnOn ? Gameplay.Carryables.SocketState.Operational : Gameplay.Carryables.SocketState.Locked);
                consumerSocket.SetInputOutputFlags((Gameplay.Carryables.DockInputOutputRouteFlags)(turnOn ? 0b11 : 0b00));
                consumerSocket.ChangeShouldRefreshOptions();
            }

            if(moduleTarget.asPhotonManipulatorModule != null)
            {
                // The photon manipulator socket only has its state changed and refreshed; its
                // route flags are left as they were.
                var consumerSocket = moduleTarget.asPhotonManipulatorModule.carryablesSocket;
                consumerSocket.SetSocketState(turnOn ? Gameplay.Carryables.SocketState.Operational : Gameplay.Carryables.SocketState.Locked);
                consumerSocket.ChangeShouldRefreshOptions();
            }

            if (moduleTarget.asReactorModule != null)
            {
                var reactorSocket = moduleTarget.asReactorModule.carryablesSocket;
                reactorSocket.SetSocketState(turnOn ? Gameplay.Carryables.SocketState.Operational : Gameplay.Carryables.SocketState.Locked);
                reactorSocket.SetInputOutputFlags((Gameplay.Carryables.DockInputOutputRouteFlags)(turnOn ? 0b11 : 0b00));
                reactorSocket.ChangeShouldRefreshOptions();

                // Reactor and cooling are pushed toward running only when turnOn is set.
                if (turnOn)
                {
                    moduleTarget.asReactorModule.ManualColdStartRequired = false;
                    moduleTarget.asReactorModule.turnOnRequested = true;
                    moduleTarget.asReactorModule.ClearExtendedFunctionFlags();
                }
            }

            if(moduleTarget.asCoolingModule != null)
            {
                var coolingSocket = moduleTarget.asCoolingModule.carryablesSocket;
                coolingSocket.SetSocketState(turnOn ? Gameplay.Carryables.SocketState.Operational : Gameplay.Carryables.SocketState.Locked);
                coolingSocket.SetInputOutputFlags((Gameplay.Carryables.DockInputOutputRouteFlags)(turnOn ? 0b11 : 0b00));
                coolingSocket.ChangeShouldRefreshOptions();

                // Cooling gets the same start request as the reactor above.
                if (turnOn)
                {
                    moduleTarget.asCoolingModule.ManualColdStartRequired = false;
                    moduleTarget.asCoolingModule.turnOnRequested = true;
                    moduleTarget.asCoolingModule.ClearExtendedFunctionFlags();
                }
            }

            // Storages are dropped only when turning off, and only after their sockets have been
            // locked above.
            if(moduleTarget.asCarryableStorageModule != null && !turnOn)
                moduleTarget.asCarryableStorageModule.DropAllStorages();

            if (moduleTarget.asFPSStorageModule != null && !turnOn)
                moduleTarget.asFPSStorageModule.DropAllFPSStorages();

            // The turret clean-up runs only when turning off a module whose type is
            // Turret_Railgun, and within it each turret accessor is checked separately.
            if (!turnOn && moduleTarget.shipModuleType == Ship.Modules.ShipModuleType.Turret_Railgun)
            {
                // Remove reference to the object this weapon is locked to.
                if (moduleTarget.asTurretModule != null)
                {
                    // Each non-railgun turret variant is cleared from the weapons HUD subscription
                    // and has its weapon pairings removed.
                    WeaponsHUD.Subscription.ClearObject((moduleTarget.asTurretModule as TurretModule));
                    ModuleObjectPairingManager.RemoveWeaponPairings(moduleTarget.asTurretModule);
                }
                if (moduleTarget.asGunTurretModule != null)
                {
                    WeaponsHUD.Subscription.ClearObject((moduleTarget.asGunTurretModule as TurretModule));
                    ModuleObjectPairingManager.RemoveWeaponPairings(moduleTarget.asGunTurretModule);
                }
                if (moduleTarget.asBlunderbussTurretModule != null)
                {
                    WeaponsHUD.Subscription.ClearObject((moduleTarget.asBlunderbussTurretModule as TurretModule));
                    ModuleObjectPairingManager.RemoveWeaponPairings(moduleTarget.asBlunderbussTurretModule);
                }
                if (moduleTarget.asFortressTurretModule != null)
                {
                    WeaponsHUD.Subscription.ClearObject((moduleTarget.asFortressTurretModule as TurretModule));
                    ModuleObjectPairingManager.RemoveWeaponPairings(moduleTarget.asFortressTurretModule);
                }
                if (moduleTarget.asRailgunTurretModule != null)
                {
                    // The railgun variant has its pairings removed but is not cleared from
                    // WeaponsHUD; it is unsubscribed from ReticleUI and dropped as current target
                    // only when it has a waypoint nav target.
                    var railGun = moduleTarget.asRailgunTurretModule;
                    ModuleObjectPairingManager.RemoveWeaponPairings(moduleTarget.asRailgunTurretModule);
                    if (railGun.waypointUINavTarget != null)
                    {
                        ReticleUI.Unsubscribe(railGun);
                        railGun.SetAsCurrentTarget(false);
                    }
                }
            }
        }
        #endregion IClassifierAction
    }
}
