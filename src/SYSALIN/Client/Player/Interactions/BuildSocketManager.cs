using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The build sockets of one hull, one per build mode at the mode's index, and the sockets the
    /// player's camera faces on each of the six faces of the cell it looks at. The manager enabled
    /// last is the one the player builds with.
    /// </summary>
    public class BuildSocketManager : MonoBehaviour
    {
        public const int FaceCount = 6;

        public static BuildSocketManager Instance { get; private set; }

        [SerializeField]
        public List<BuildSocket> Sockets = new List<BuildSocket>();

        /// <summary>
        /// The socket on each face of the cell in view, or null; set by whoever aims the camera.
        /// </summary>
        public readonly BuildSocket[] CameraSockets = new BuildSocket[FaceCount];

        public void OnEnable()
        {
            Instance = this;
        }

        public void OnDisable()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public BuildSocket GetSocketOnCamera(int face)
        {
            return face >= 0 && face < FaceCount ? CameraSockets[face] : null;
        }
    }
}
