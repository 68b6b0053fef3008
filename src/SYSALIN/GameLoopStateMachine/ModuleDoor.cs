using System;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A door of a ship module that stays shut until the room behind it has loaded.
    /// </summary>
    public class ModuleDoor : MonoBehaviour
    {
        /// <summary>
        /// True once the room behind the door has loaded.
        /// </summary>
        [NonSerialized]
        public bool RoomLoaded;

        /// <summary>
        /// Marks the room of every door in the scene as not loaded yet, as when a game is joined.
        /// </summary>
        public static void ResetAllRoomDoorLoading()
        {
            foreach (ModuleDoor door in FindObjectsOfType<ModuleDoor>())
            {
                door.RoomLoaded = false;
            }
        }
    }
}
