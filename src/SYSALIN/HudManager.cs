using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Holds the HUD canvas that the HUD elements are parented under.
    /// </summary>
    public class HudManager : MonoBehaviour
    {
        public MonoBehaviour _hudcanvas;

        public void Awake()
        {
            ReferenceRegistry.HudManager = this;
        }

        public void OnDestroy()
        {
            if (ReferenceRegistry.HudManager == this)
            {
                ReferenceRegistry.HudManager = null;
            }
        }
    }
}
