using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A shield carried as a carryable: the amount of shield it holds while plugged into the
    /// legacy shield module.
    /// </summary>
    public class CarryableShield : MonoBehaviour
    {
        public float currentAmount;

        /// <summary>
        /// Takes the amount the owner synced for this shield.
        /// </summary>
        public void SetActiveAmountSynced(float amount)
        {
            currentAmount = amount;
        }
    }
}
