using UnityEngine;

namespace SYSALIN.Client.Ship
{
    /// <summary>
    /// A place in an airlock that offers interactions (a door button, a panel): how many of them
    /// it offers players now.
    /// </summary>
    public class AC_InteractableSource : MonoBehaviour
    {
        public int availableInteractables;
    }
}
