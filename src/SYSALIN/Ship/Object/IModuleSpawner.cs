using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Something that builds a module from its prefab into a build socket.
    /// </summary>
    public interface IModuleSpawner
    {
        CellModule AddModuleFromPrefab(CellModule prefab, BuildSocket socket);
    }
}
