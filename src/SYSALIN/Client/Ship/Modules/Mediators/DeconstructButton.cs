using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// Marks the clicker of a module's console that tears the module down.
    /// </summary>
    public class DeconstructButton : MonoBehaviour
    {
    }
}
