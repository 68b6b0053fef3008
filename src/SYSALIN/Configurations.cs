using ToolClasses;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The scene's game configuration: the level generator, when the level is generated rather
    /// than loaded from the session's rooms.
    /// </summary>
    public class Configurations : Singleton<Configurations>
    {
        [SerializeField] public GameObject generator;
    }
}
