namespace Gameplay.Power
{
    public partial class PowerProvider
    {
        /// <summary>
        /// The state the provider runs in.
        /// </summary>
        public PowerState PowerState { get; set; }

        /// <summary>
        /// Makes the system it feeds take its current state into account.
        /// </summary>
        public void Initialisation()
        {
            if (ConnectedToSystem != null && !IsExternallyBlocked())
            {
                ConnectedToSystem.CheckPowerState();
            }
        }
    }
}
