using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Aligns a room with the object that found it; the last finder is kept for all.
    /// </summary>
    public class RoomAlignmentBehaviour : MonoBehaviour
    {
        public static Transform lastFinder;

        public void Start()
        {
            lastFinder = transform;
        }
    }
}
