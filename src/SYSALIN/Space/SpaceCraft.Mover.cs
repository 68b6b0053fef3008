using SYSALIN.Game.SpaceObjects.Controllers;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The component that moves the craft: its ship mover.
        /// </summary>
        public MonoBehaviour Mover => GetComponentInChildren<NpcShipMover>();
    }
}
