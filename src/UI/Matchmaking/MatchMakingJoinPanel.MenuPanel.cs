/*
 * Finds the matchmaking join panel's controls by name under one root element and keeps them in
 * fields. The same root serves as both root and join panel.
 */
using UnityEngine.UIElements;

namespace UI.Matchmaking
{
    public partial class MatchMakingJoinPanel
    {
        public Button backButton;
        public Toggle privateGameToggle;
        public Toggle crossplayEnableToggle;
        public TextField lobbyNameTextField;

        /// <summary>
        /// The panel's root element.
        /// </summary>
        public VisualElement joinPanel => _joinPanelRoot;

        /// <summary>
        /// Builds a panel with no controls found: every field stays null.
        /// </summary>
        public MatchMakingJoinPanel()
        {
        }

        /// <summary>
        /// The join panel of the main menu, with its controls found by name under the given root.
        /// </summary>
        public MatchMakingJoinPanel(VisualElement root)
        {
            _root = root;
            _joinPanelRoot = root;
            // A null root, or a name that is not found, gives null, so any control field may be
            // null.
            backButton = root?.Q<Button>("back-button");
            privateGameToggle = root?.Q<Toggle>("private-game-toggle");
            crossplayEnableToggle = root?.Q<Toggle>("crossplay-enable-toggle");
            lobbyNameTextField = root?.Q<TextField>("lobby-name-field");
            _joinButton = root?.Q<Button>("join-button");
            _quickJoinButton = root?.Q<Button>("quick-join-button");
            _refreshButton = root?.Q<Button>("refresh-button");
            _joinWithCodeButton = root?.Q<Button>("join-with-code-button");
            _showBlockedPlayersButton = root?.Q<Button>("show-blocked-players-button");
            // A RegionDropdown is always made, even when its dropdown is null.
            _regionSelection = new RegionDropdown { dropdown = root?.Q<DropdownField>("region-dropdown") };
        }
    }
}
