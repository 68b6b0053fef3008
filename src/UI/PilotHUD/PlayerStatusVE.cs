using System.Globalization;
using Gameplay.Utilities;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    /// <summary>
    /// A status readout of the HUD (the ship's hull): a label showing the stat's current value,
    /// kept up to date while the stat changes.
    /// </summary>
    public class PlayerStatusVE : VisualElement
    {
        public const string PLAYER_STATUS_STYLE = "player-status";
        public const string PLAYER_STATUS_VALUE = "player-status__value";

        public ModifiableFloat stat;
        public Label valueLabel;

        public PlayerStatusVE()
        {
            AddToClassList(PLAYER_STATUS_STYLE);
        }

        /// <summary>
        /// Shows this stat from now on: listens to its changes and shows its value at once.
        /// </summary>
        public void Init(ModifiableFloat hullPoints)
        {
            if (stat != null)
            {
                stat.OnRefreshed.RemoveListener(OnHullPointsValueChange);
            }
            stat = hullPoints;
            if (stat == null)
            {
                return;
            }
            stat.OnRefreshed.AddListener(OnHullPointsValueChange);
            OnHullPointsValueChange(stat);
        }

        /// <summary>
        /// The stat changed: its value (rounded to whole points) goes into the label.
        /// </summary>
        public void OnHullPointsValueChange(ModifiableFloat hullPoints)
        {
            if (valueLabel == null)
            {
                valueLabel = this.Q<Label>();
                if (valueLabel == null)
                {
                    valueLabel = new Label();
                    valueLabel.AddToClassList(PLAYER_STATUS_VALUE);
                    Add(valueLabel);
                }
            }
            valueLabel.text = hullPoints == null ? string.Empty : ((int)System.Math.Round(hullPoints.value)).ToString(CultureInfo.InvariantCulture);
        }
    }
}
