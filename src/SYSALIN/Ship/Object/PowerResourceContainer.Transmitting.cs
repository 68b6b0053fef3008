using SYSALIN.Ship.Shield;

namespace SYSALIN.Ship.Object
{
    public partial class PowerResourceContainer
    {
        /// <summary>
        /// The shield direction the battery feeds, as its loader last passed it on.
        /// </summary>
        [System.NonSerialized] public ShieldDirection directionUpdate;

        /// <summary>
        /// How full the shield the battery feeds is (0 to 1), as its loader last passed it on.
        /// </summary>
        [System.NonSerialized] public float ChargeFillAmount;

        /// <summary>
        /// Whether the battery is passing its charge to a shield.
        /// </summary>
        [System.NonSerialized] public bool IsTransmitting;

        /// <summary>
        /// Whether the battery boosts the shield now: it transmits and the shield is not full.
        /// </summary>
        [System.NonSerialized] public bool IsSpeedBoosting;

        public void StartTransmitting()
        {
            IsTransmitting = true;
            UpdateSpeedBoost();
        }

        public void StopTransmitting()
        {
            IsTransmitting = false;
            UpdateSpeedBoost();
        }

        public void UpdateSpeedBoost()
        {
            IsSpeedBoosting = IsTransmitting && ChargeFillAmount < 1f;
        }
    }
}
