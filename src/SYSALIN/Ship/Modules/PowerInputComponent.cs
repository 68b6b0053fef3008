using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Where a part of the ship takes its power: whether it is powered, and a notice when that
    /// changes.
    /// </summary>
    public class PowerInputComponent : MonoBehaviour
    {
        [SerializeField]
        public bool isPowered;

        public UnityEvent<bool> OnPowerStateChange = new UnityEvent<bool>();

        public bool IsPowered => isPowered;

        public void SetPowered(bool powered)
        {
            if (isPowered == powered)
                return;

            isPowered = powered;
            OnPowerStateChange.Invoke(powered);
        }
    }
}
