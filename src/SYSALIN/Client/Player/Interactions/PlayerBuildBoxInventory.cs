using System.Collections.Generic;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The build boxes a player carries with them.
    /// </summary>
    public class PlayerBuildBoxInventory : MonoBehaviour
    {
        public readonly List<BuildBox> Items = new List<BuildBox>();
    }
}
