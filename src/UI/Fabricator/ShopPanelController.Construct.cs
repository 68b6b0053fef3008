using SYSALIN.Game.Player;
using UnityEngine.UIElements;

namespace UI.Fabricator
{
    /// <summary>
    /// ShopPanelController made for one fabricator tab: the panel it fills, the player who
    /// shops, what the shop is for and the terminal it belongs to.
    /// </summary>
    public partial class ShopPanelController
    {
        /// <summary>
        /// The element the shop's lists are shown in.
        /// </summary>
        public readonly VisualElement Panel;

        public readonly LocalPlayer Player;

        public readonly FabricatorMode Mode;

        /// <summary>
        /// The terminal the shop is opened at.
        /// </summary>
        public readonly object Terminal;

        public ShopPanelController()
        {
        }

        public ShopPanelController(VisualElement panel, LocalPlayer player, FabricatorMode mode, object terminal)
        {
            Panel = panel;
            Player = player;
            Mode = mode;
            Terminal = terminal;
        }
    }
}
