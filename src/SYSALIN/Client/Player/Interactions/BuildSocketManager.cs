using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The build sockets of one hull, one per build mode at the mode's index.
    /// </summary>
    public class BuildSocketManager : MonoBehaviour
    {
        [SerializeField]
        public List<BuildSocket> Sockets = new List<BuildSocket>();
    }
}
