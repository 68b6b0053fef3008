using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Knows the ships' platforms in the scene.
    /// </summary>
    public class ShipManager : MonoBehaviour
    {
        public static ShipManager instance;

        public List<SpacePlatform> platforms = new List<SpacePlatform>();

        public void Awake()
        {
            instance = this;
        }
    }
}
