/*
 * Binds a buddy row's handles by looking up named children under the given root, so the row's
 * markup must use these element names. A child that is absent leaves its property null.
 */
using UnityEngine.UIElements;

public partial class LobbyPanel
{
    public partial class LobbyBuddy
    {
        /// <summary>
        /// A player's row, its parts found by name under the row's root.
        /// </summary>
        public LobbyBuddy(bool isSelf, VisualElement root)
        {
            _isSelf = isSelf;
            Root = root;
            // With a null root, every lookup short-circuits to null instead of throwing.
            Icon = root?.Q<VisualElement>("lobby-buddy__icon");
            Name = root?.Q<Label>("lobby-buddy__name");
            MicLabel = root?.Q<Label>("lobby-buddy__mic-label");
            VoipIcon = root?.Q<StateVE>("lobby-buddy__voip-icon");
            // PlatformIcon is found by type alone and takes the first matching element under the
            // root.
            PlatformIcon = root?.Q<PlatformIcon>();
            PlayerActionsMenuToggle = root?.Q<SelectableVE>("lobby-buddy__actions-toggle");
            ActionsMenuContainer = root?.Q<VisualElement>("lobby-buddy__actions-menu");
            Mic = root?.Q<Toggle>("lobby-buddy__mic");
            ReportButton = root?.Q<Button>("report-button");
            BlockButton = root?.Q<Button>("block-button");
            UnblockButton = root?.Q<Button>("unblock-button");
            KickButton = root?.Q<Button>("kick-button");
            ProfileButton = root?.Q<Button>("profile-button");
            // ActionMenuNav is never null: without a menu container, or a navigator inside it, a
            // fresh unattached NavigatorVE is used.
            ActionMenuNav = ActionsMenuContainer?.Q<NavigatorVE>() ?? new NavigatorVE();
        }
    }
}
