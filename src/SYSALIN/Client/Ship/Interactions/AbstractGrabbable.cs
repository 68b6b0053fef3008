namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// Holds the kinds of change a grabbable's grab state can be set to.
    /// </summary>
    public abstract class AbstractGrabbable
    {
        /// <summary>
        /// A change of a grabbable's grab state.
        /// </summary>
        public enum GrabChange
        {
            Dropped
        }
    }
}
