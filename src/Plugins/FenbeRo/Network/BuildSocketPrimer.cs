using SYSALIN.Network;
using UnityEngine;

namespace Plugins.FenbeRo.Network
{
    /// <summary>
    /// Adds nothing to CloneStarObjectPrimer; it only exists as a separate component type.
    /// </summary>
    public class BuildSocketPrimer : CloneStarObjectPrimer
    {
        
    }
}
