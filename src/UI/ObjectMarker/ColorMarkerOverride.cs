using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object: the colours its marker icon is drawn with instead of the affiliation's.
    /// </summary>
    public class ColorMarkerOverride : MonoBehaviour
    {
        public Color IconColor = Color.white;
        public Color BorderColor = Color.white;
    }
}
