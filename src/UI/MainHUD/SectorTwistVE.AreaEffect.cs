using UnityEngine;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    /// <summary>
    /// A twist's element made for an area's effect (no twist behind it): shown with the effect's
    /// name and icon, and switched on and off.
    /// </summary>
    public partial class SectorTwistVE
    {
        public const string SECTOR_TWIST_SHORT = "sector-twist__short";

        /// <summary>An element with an empty icon and label, filled by StartEffect.</summary>
        public SectorTwistVE()
        {
            AddToClassList(SECTOR_TWIST_STYLE);
            AddToClassList(SECTOR_TWIST_CONTAINER);

            icon = new VisualElement();
            icon.AddToClassList(SECTOR_TWIST_ICON);
            Add(icon);

            label = new Label();
            label.AddToClassList(SECTOR_TWIST_LABEL);
            Add(label);

            RegisterCallback<AttachToPanelEvent>(AttachedToPanel);
            RegisterCallback<DetachFromPanelEvent>(DetachedFromPanel);
        }

        /// <summary>Switches the element on, or off (the inactive look).</summary>
        public void ToggleEnable(bool state)
        {
            EnableInClassList(SECTOR_TWIST_INACTIVE, !state);
            SetEnabled(state);
        }

        /// <summary>
        /// Shows an area's effect: its name and icon; in the short form only the icon shows.
        /// </summary>
        public void StartEffect(string effectName, bool shortIconEnabled, Sprite effectIcon)
        {
            isAreaStatEffectApplier = true;
            label.text = effectName ?? string.Empty;
            label.style.display = shortIconEnabled ? DisplayStyle.None : DisplayStyle.Flex;
            EnableInClassList(SECTOR_TWIST_SHORT, shortIconEnabled);
            if (effectIcon != null)
            {
                icon.style.backgroundImage = new StyleBackground(effectIcon);
            }
            AddToClassList("sector-twist-container__visible");
        }
    }
}
