using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object: fixes its marker's type when _override is set, and gives the marker
    /// extra text and label and health bar visibility.
    /// </summary>
    public class ObjectMarkerOverride : MonoBehaviour
    {
        public bool _override;
        public ObjectMarkerData.EMarkerType MarkerType;
        public DefaultableLocalizedString AdditionalText = new DefaultableLocalizedString();
        public bool ForceHideLabel;
        public bool ForceHideHealthBar;
    }
}
