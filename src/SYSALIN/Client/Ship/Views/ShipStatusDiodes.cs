/*
 * Ship status panel with hull, fire and repair diodes, recalculated whenever any repair object on
 * the player ship changes state and whenever its hit points change. Each diode shows either
 * Negative through SetDiodeCritical or Positive through SetDiodeSafe.
 */
using SYSALIN.Ship.Modules;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Views
{
    public class ShipStatusDiodes : AbstractModuleDiodes
    {
        [Header("Alarm diodes")]
        [SerializeField] public Diode hullWarningDiode;
        [SerializeField] public Diode fireWarningDiode;
        [SerializeField] public Diode repairWarningDiode;




        public override void Start()
        {
            base.Start();

            // Subscribes after base.Start, which has already checked the module and run the first
            // UpdateDiodes.
            listeners.Subscribe(playerShip.onAnyRepairObjectStateChanged, OnRepairObjectStateChanged);
            listeners.Subscribe(playerShip.onAnyRepairObjectStateChanged, OnRepairObjectStateChanged);
            listeners.Subscribe(playerShip.onHitPointsChanged, OnHitPointsChanged);
        }

        public override void SetPowerStateOfAllDiodes(bool isPowered)
        {
            hullWarningDiode.SetPowerState(isPowered);
            fireWarningDiode.SetPowerState(isPowered);
            repairWarningDiode.SetPowerState(isPowered);
        }


        public void OnRepairObjectStateChanged(RepairObject repairObject)
        {
            // The cast throws if the object is not a RepairModule; the null branch is reached only
            // for a null argument.
            RepairModule repairModule = (RepairModule)repairObject;
            if (repairModule == null)
            {
                Debug.LogError($"{name} has {nameof(OnRepairObjectStateChanged)} listener that " +
                               $"received an event with null-argument.");
                return;
            }

            UpdateDiodes();
        }


        public void OnHitPointsChanged(IDamageable orbitObject, float remainingHitPoints)
        {
            UpdateDiodes();
        }


        public override void UpdateDiodes()
        {
            PlayerControlledShip ship = playerShip;

            #region Hull
            {
                // A single applied breach tile is enough to mark the hull as critical.
                bool anyBreaches = ship.NbrAppliedBreachTiles > 0;


                if (anyBreaches)
                {
                    SetDiodeCritical(hullWarningDiode);
                }
                else
                {
                    SetDiodeSafe(hullWarningDiode);
                }
            }
            #endregion Hull


            #region Fire
            bool anyBlazes = ship.HasFire;

            if (anyBlazes)
            {
                SetDiodeCritical(fireWarningDiode);
            }
            else
            {
                SetDiodeSafe(fireWarningDiode);
            }
            #endregion Fire


            #region Repair
            // Missing crew access and a positive needsWarning both mark repair as critical; only
            // when neither holds is it safe.
            if (ship.hasCrewAccess == false)
            {
                SetDiodeCritical(repairWarningDiode);
            }
            else if (ship.needsWarning > 0)
            {
                SetDiodeCritical(repairWarningDiode);
            }
            else
            {
                SetDiodeSafe(repairWarningDiode);
            }
            #endregion Repair
        }
    }
}
