using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A set of module prefabs a ship can build from, known by its key.
    /// </summary>
    public class ModuleLibrary : ScriptableObject
    {
        [SerializeField] public string LibraryKey;
    }
}
