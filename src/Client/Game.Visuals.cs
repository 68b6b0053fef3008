using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace Client
{
    /// <summary>
    /// Layouts the game's screens build their rows from.
    /// </summary>
    [System.Serializable]
    public class GameVisuals
    {
        public VisualTreeAsset BlockedPlayerPrefab;

        /// <summary>
        /// The icon of each server region, named after the region's code.
        /// </summary>
        public List<Sprite> RegionIcons = new List<Sprite>();
    }

    public partial class Game
    {
        /// <summary>
        /// The layouts the screens share.
        /// </summary>
        public GameVisuals Visuals = new GameVisuals();
    }
}
