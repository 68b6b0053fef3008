/*
 * Builds one breaker's HUD element from its template and adds it to the container. The element's
 * look then follows the breaker's on and off state through the breaker's change event.
 */
using Gameplay.Power;
using SYSALIN.Client.UI.Ingame;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    /// <summary>
    /// A breaker's entry made from its prefab in the HUD's breaker container, following the
    /// breaker's on and off state.
    /// </summary>
    public partial class PowerBreakerHUD
    {
        public HUDElementCategory elementId;

        public PowerBreakerHUD(PowerBreaker breaker, VisualElement container, VisualTreeAsset prefab, HUDElementCategory elementId)
        {
            this.breaker = breaker;
            this.elementId = elementId;
            breakersVisualContainer = container;
            activeColorName = ShipInfoHUD.TINT_OPTIMAL_STYLE;
            inactiveColorName = ShipInfoHUD.TINT_BAD_STYLE;
            blinkColorName = ShipInfoHUD.TINT_BLINK_STYLE;

            // Without a prefab, an empty element stands in for the template.
            breakerVe = prefab != null ? prefab.Instantiate() : new VisualElement();
            // Each part falls back to the root element when no child has that name, so these
            // fields are never null.
            circuitBreakerBorder = breakerVe.Q(CIRCUIT_BREAKER_BORDER_NAME) ?? breakerVe;
            circuitBreakerBg = breakerVe.Q(CIRCUIT_BREAKER_BG_NAME) ?? breakerVe;
            circuitBreakerIcon = breakerVe.Q(CIRCUIT_BREAKER_ICON_NAME) ?? breakerVe;
            container?.Add(breakerVe);

            // Without a breaker, the element keeps its template look and never updates.
            if (breaker != null)
            {
                // Subscribes first, then applies the current state once, so the element is correct
                // before any toggle happens.
                breaker.OnToggledChange += SetBreakerState;
                SetBreakerState(breaker.IsOn);
            }
        }
    }
}
