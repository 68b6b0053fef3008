using SYSALIN.Ship.Modules;
using UnityEngine;

/// <summary>
/// The ship module a character was last assigned to, and the clone tube it came from.
/// </summary>
public class CachedModuleTracking : MonoBehaviour
{
    public CloneTubeModule Module;
    public CloneTube Tube;

    public void AssignModule(CloneTubeModule module, CloneTube tube)
    {
        Module = module;
        Tube = tube;
    }
}
