namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The local player's network profile counters.
    /// </summary>
    public class NetworkProfileService
    {
        public int NumberOfCloneBirths { get; private set; }

        public void IncrementNumberOfCloneBirths()
        {
            NumberOfCloneBirths++;
        }
    }
}
