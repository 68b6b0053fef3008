using SYSALIN.Space;

public partial class SpaceManager
{
    /// <summary>
    /// Every live orbit object of the running game.
    /// </summary>
    public static OrbitObject[] GetOrbitObjects()
    {
        return UnityEngine.Object.FindObjectsOfType<OrbitObject>();
    }
}
