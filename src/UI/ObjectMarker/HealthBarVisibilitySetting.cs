using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object: ForceHide keeps its marker's health bar hidden.
    /// </summary>
    public class HealthBarVisibilitySetting : MonoBehaviour
    {
        public bool ForceHide;
    }
}
