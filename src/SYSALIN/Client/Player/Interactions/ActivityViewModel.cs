using Gameplay.Utilities;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// One thing the player can do with the object the context info shows, such as using a turret.
    /// </summary>
    public class ActivityViewModel
    {
        public string Title;
        public string Description;
        /// <summary>
        /// Whether starting the activity clears the hotline prompt.
        /// </summary>
        public bool ResetHotline;
        public Sprite Icon;
        /// <summary>
        /// Whether the activity can be done now; the UI follows its changes.
        /// </summary>
        public Live.Bool IsValid = new Live.Bool(true);
    }
}
