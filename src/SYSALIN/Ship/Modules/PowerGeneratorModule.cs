/*
 * A cell module that owns a power provider. Start marks the provider working and initialises it.
 * The provider is added to the cell's ShipElectricity when the object is network-instantiated, and
 * removed again on destroy.
 */
using Gameplay.Power;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public class PowerGeneratorModule : CellModule
    {
        [SerializeField] public PowerProvider powerProvider;

        public override void Start()
        {
            base.Start();

            powerProvider.PowerState = PowerState.Working;

            powerProvider.Initialisation();
        }

        public override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            base.OnPhotonInstantiate(info);

            ShipElectricity electricity = myShipCell.GetComponentInChildren<ShipElectricity>();
            electricity?.AddLoad(powerProvider);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Looked up again here rather than stored, so the cell must still hold its
            // ShipElectricity at destroy for the load to be removed.
            ShipElectricity electricity = myShipCell.GetComponentInChildren<ShipElectricity>();
            electricity?.RemoveLoad(powerProvider);
        }
    }
}
