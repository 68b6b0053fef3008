using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The debug HUD panel of graphs; the debug HUD page switches it on and off.
    /// </summary>
    public class DebugGraphHud : MonoBehaviour
    {
    }
}
