using SYSALIN.Space;

/// <summary>
/// Who holds a space object over the network.
/// </summary>
public static class Possession
{
    /// <summary>
    /// Decisions taken by the id of the object's host.
    /// </summary>
    public static class HostID
    {
        /// <summary>
        /// The local player wins when it hosts the object; no object, no win.
        /// </summary>
        public static bool LocalPlayerWins(OrbitObject orbitObject)
        {
            return orbitObject != null && orbitObject.obj != null && orbitObject.AmOwner;
        }
    }
}
