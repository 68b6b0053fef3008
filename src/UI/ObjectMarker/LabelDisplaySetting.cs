using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object: ForceHide keeps its marker's label hidden.
    /// </summary>
    public class LabelDisplaySetting : MonoBehaviour
    {
        public bool ForceHide;
    }
}
