using UnityEngine.UIElements;

namespace UI.MainHUD
{
    /// <summary>
    /// The reticle of the current interaction; its glow element is named GLOW.
    /// </summary>
    public class ContextReticleVE : VisualElement
    {
        /// <summary>
        /// The name of the reticle's glow element.
        /// </summary>
        public const string GLOW = "glow";
    }
}
