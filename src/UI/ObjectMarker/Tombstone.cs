namespace SYSALIN.Space
{
    /// <summary>
    /// What is left where a player fell: markers show it as the player's ability marker.
    /// </summary>
    public class Tombstone : OrbitObject
    {
    }
}
