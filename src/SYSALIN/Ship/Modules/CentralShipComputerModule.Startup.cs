using System.Collections;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The computer's boot, and the record of the players the ship carries.
    /// </summary>
    public partial class CentralShipComputerModule
    {
        private ShipCargoComponent _cargoComp;

        /// <summary>
        /// The players aboard, found on the computer or among its parents; added to the computer
        /// when there is none.
        /// </summary>
        public ShipCargoComponent CargoComp
        {
            get
            {
                if (_cargoComp == null)
                {
                    _cargoComp = GetComponentInParent<ShipCargoComponent>();
                }
                if (_cargoComp == null)
                {
                    _cargoComp = gameObject.AddComponent<ShipCargoComponent>();
                }
                return _cargoComp;
            }
        }

        /// <summary>
        /// Boots the computer: waits <see cref="CellModule.TimeToBoot"/> seconds, then runs the
        /// module's on-state once, if the AI core is still docked.
        /// </summary>
        public IEnumerator cGame()
        {
            yield return new WaitForSeconds(TimeToBoot);

            if (HasHomunculusPayload(false))
            {
                UpdateOn();
            }
        }

        /// <summary>
        /// Run once a check of the docked AI core succeeds: the computer comes on.
        /// </summary>
        public override void UpdateOn()
        {
            base.UpdateOn();
            TurnOn();
        }
    }
}
