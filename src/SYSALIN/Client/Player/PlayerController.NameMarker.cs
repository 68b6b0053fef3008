using UnityEngine;
using UnityEngine.UIElements;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// PlayerController's name marker: where it floats and the panel that shows who the player is.
    /// </summary>
    public partial class PlayerController
    {
        /// <summary>
        /// The point the player's name marker follows.
        /// </summary>
        public Transform nameMarkerTransform;

        /// <summary>
        /// The marker that shows who the player is; null before one is given.
        /// </summary>
        public VisualElement IdentityPanelVE;

        /// <summary>
        /// Takes the marker that shows who the player is.
        /// </summary>
        public void InitializeIdentityPanelVE(VisualElement panel)
        {
            IdentityPanelVE = panel;
        }
    }
}
