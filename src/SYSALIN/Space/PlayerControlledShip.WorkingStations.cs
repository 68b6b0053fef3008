namespace SYSALIN.Space
{
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// Frees the ship's working stations (its takeover chairs) for a new start: no one uses
        /// them, no takeover is pending and each is available again.
        /// </summary>
        public void ResetWorkingStationsState()
        {
            foreach (var chair in GetComponentsInChildren<TakeoverChair>(true))
            {
                chair.isUsing = false;
                chair.takeoverRequested = false;
                chair.IsAvailable = true;
            }
        }
    }
}
