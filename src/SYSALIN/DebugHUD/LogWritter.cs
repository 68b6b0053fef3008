using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The on-screen log panel; the debug HUD page switches it on and off.
    /// </summary>
    public class LogWritter : MonoBehaviour
    {
    }
}
