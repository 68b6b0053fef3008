using UnityEngine.UIElements;

namespace UI.MainHUD
{
    /// <summary>
    /// The pirate bounty HUD element: it can show how many kills are left until the bounty.
    /// </summary>
    public class PirateBountyHUD : HUDElement
    {
        public const string KILLS_UNTIL_BOUNTY = "kills-until-bounty";

        public bool killsUntilBountyDisplayed;

        /// <summary>
        /// Shows or hides the kills-until-bounty part of the element's container.
        /// </summary>
        public void SetKillsUntilBountyDisplay(bool display)
        {
            killsUntilBountyDisplayed = display;
            var element = container?.Q(KILLS_UNTIL_BOUNTY);
            if (element != null)
                element.style.display = display ? DisplayStyle.Flex : DisplayStyle.None;
        }
    }
}
