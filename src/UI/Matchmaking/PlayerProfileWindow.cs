using System;
using System.Threading.Tasks;

namespace UI.Matchmaking
{
    /// <summary>
    /// The window that shows another player's profile.
    /// </summary>
    public static partial class PlayerProfileWindow
    {
        /// <summary>
        /// The PlayFab ID of the player whose profile is shown, or null while the window is closed.
        /// </summary>
        public static string ShownPlayFabID { get; private set; }

        /// <summary>
        /// True when the profile was opened from the block list.
        /// </summary>
        public static bool OpenedFromBlockList { get; private set; }

        /// <summary>
        /// Raised with the PlayFab ID each time a profile is shown.
        /// </summary>
        public static event Action<string> OnShow;

        /// <summary>
        /// Shows the profile of the player; completes once it is shown.
        /// </summary>
        public static Task ShowFor(string playFabID, bool fromBlockList)
        {
            ShownPlayFabID = playFabID;
            OpenedFromBlockList = fromBlockList;
            OnShow?.Invoke(playFabID);
            return Task.CompletedTask;
        }
    }
}
