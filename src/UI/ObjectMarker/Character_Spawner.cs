using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Spawns an NPC character; isDestroyed is set once the spawned character is gone, and its
    /// marker is dropped then.
    /// </summary>
    public class Character_Spawner : MonoBehaviour
    {
        public bool isDestroyed;
    }
}
