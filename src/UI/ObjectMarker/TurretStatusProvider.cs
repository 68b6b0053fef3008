using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On a turret: its status comes from the turret, so the marker does not set up a health bar for it.
    /// </summary>
    public class TurretStatusProvider : MonoBehaviour
    {

    }
}
