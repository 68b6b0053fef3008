using UnityEngine;

namespace UI.MainHUD
{
    /// <summary>
    /// Marks the dummy ship under the ship info HUD whose circuit breakers are not used; without
    /// it the HUD hides its first child.
    /// </summary>
    public class UnusedCircuitBreakers : MonoBehaviour
    {
    }
}
