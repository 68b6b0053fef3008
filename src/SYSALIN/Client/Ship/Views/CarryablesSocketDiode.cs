/*
 * Mirrors a carryable socket on the Diode of the same object. The diode is powered off in Awake,
 * turned on when a carryable is acquired and off when one is removed, and both handlers are
 * detached from the socket on destroy.
 */
using SYSALIN.Ship.Hull;
using Gameplay.Carryables;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    public class CarryablesSocketDiode : MonoBehaviour
    {
        [SerializeField] public CarryablesSocket socket;
        
        public Diode _diode;

        public void Awake()
        {
            // Awake only touches the diode when one is found on the object.
            _diode = GetComponent<Diode>();
            if (_diode)
            {
                _diode.SetPowerState(false);
            }
        }

        public void OnDestroy()
        {
            socket.OnAcquireCarryable -= OnAcquireCarryable;
            socket.OnRemoveCarryable -= OnRemoveCarryable;
        }

        public void OnAcquireCarryable(ICarrier a, CarryableObject carryable, ICarrier __)
        {
            Debug.Log("Acquired");
            _diode.TurnPowerOn();
        }

        public void OnRemoveCarryable(ICarrier a, CarryableObject carryable)
        {
            Debug.Log("Removed");
            _diode.TurnPowerOff();
        }

        /// <summary>
        /// Forces the diode on; SetPowerState only runs the power-on path if the diode was off.
        /// </summary>
        public void UpdateDiode()
        {
            Renderer meshRenderer = GetComponent<Renderer>();

            if (_diode)
            {
                _diode.SetPowerState(true);
            }
        }
    }
}
