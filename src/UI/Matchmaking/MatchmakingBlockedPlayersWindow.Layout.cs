using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.Matchmaking
{
    public partial class MatchmakingBlockedPlayersWindow
    {
        /// <summary>
        /// The blocked-players window of the join panel under the given root, with its list and
        /// buttons found by name; its layout starts it hidden.
        /// </summary>
        public MatchmakingBlockedPlayersWindow(VisualElement root)
        {
            _root = root;
            _joinWindowRoot = root.Q<VisualElement>("blocked-players-window");
            _blockedPlayersView = _joinWindowRoot.Q<ScrollView>("blocked-players-scroll-view");
            _closeButton = _joinWindowRoot.Q<Button>("blocked-players-close-button");
            _unblockButton = _joinWindowRoot.Q<Button>("blocked-players-unblock-button");
            _profileButton = _joinWindowRoot.Q<Button>("blocked-players-profile-button");
            _entries = new Dictionary<string, BlockedPlayerEntry>();

            _closeButton.clicked += TogglePanel;
            _unblockButton.clicked += UnblockButtonPressed;
            _profileButton.clicked += OpenSelectedPlayerProfile;
        }
    }
}
