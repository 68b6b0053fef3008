using UnityEngine;

namespace Code.Gameplay
{
    /// <summary>
    /// A sector's icon on the galaxy map, made from the sector's context info prefab.
    /// </summary>
    public class InteractableGalaxyUIObjectController : MonoBehaviour
    {
    }
}
