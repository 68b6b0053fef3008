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
    }

    public partial class Game
    {
        /// <summary>
        /// The layouts the screens share.
        /// </summary>
        public GameVisuals Visuals = new GameVisuals();
    }
}
