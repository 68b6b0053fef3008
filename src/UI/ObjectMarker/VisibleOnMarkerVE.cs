using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object: how its marker shows; MarkerTypeIsStructure marks it as a structure.
    /// </summary>
    public class VisibleOnMarkerVE : MonoBehaviour
    {
        public bool MarkerTypeIsStructure;
    }
}
