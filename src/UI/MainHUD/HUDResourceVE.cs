/*
 * A HUD resource readout: an icon built from a background layer and an outline layer, next to a
 * label showing the amount, the unit and an optional threshold suffix. UXML fills ResourceAmount
 * and Unit through the traits class. SetValue rewrites the label using the threshold list that
 * SetThresholds keeps sorted.
 */
using System;
using System.Collections.Generic;
using UI.Core;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    public class HUDResourceVE : StateVE
    {
        public const string HUD_RESOURCE_STYLE = "hud-resource";
        public const string RESOURCE_ICON_STYLE = "hud-resource__icon";
        public const string RESOURCE_ICON_BACKGROUND_STYLE = "hud-resource__icon-background";
        public const string RESOURCE_ICON_OUTLINE_STYLE = "hud-resource__icon-outline";
        public const string RESOURCE_VALUE_STYLE = "hud-resource__value";
        public const string RESOURCE_THRESHOLD_STYLE = "hud-resource-threshold";

        public int _resourceAmount;
        public string _unit;

        public Label valueLabel;
        /// <summary>
        /// Pairs of minimum amount and suffix. SetValue expects them in descending order of amount,
        /// and SetThresholds keeps them in that order.
        /// </summary>
        public List<Tuple<int, string>> thresholds = new List<Tuple<int, string>>();

        public int ResourceAmount
        {
            get => _resourceAmount;
            set => _resourceAmount = value;
        }

        public string Unit
        {
            get => _unit;
            set => _unit = value;
        }

        // класс для парсинга атрибутов из uxml
        public new class HUDResourceVETraits : VisualElement.UxmlTraits
        {
            public UxmlIntAttributeDescription resourceAmount = new UxmlIntAttributeDescription() 
                {name = "resource-amount", defaultValue = 0};
            public UxmlStringAttributeDescription unit = new UxmlStringAttributeDescription() 
                {name = "unit", defaultValue = ""};

            /// <summary>
            /// Runs after the constructor, so the label built in SetupContainers keeps its
            /// construction-time text until SetValue is called. An element that is not a
            /// HUDResourceVE throws at the cast.
            /// </summary>
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                (ve as HUDResourceVE)!.ResourceAmount = resourceAmount.GetValueFromBag(bag, cc);
                (ve as HUDResourceVE)!.Unit = unit.GetValueFromBag(bag, cc);
            }
        }

        public HUDResourceVE()
        {
            SetupContainers();
            AddToClassList(HUD_RESOURCE_STYLE);
        }

        public void SetupContainers()
        {
            // bkg
            VisualElement icon = new VisualElement();
            // The icon layers get these constants as element names rather than classes, so USS
            // reaches them through #name selectors.
            icon.Add(new VisualElement { name = RESOURCE_ICON_BACKGROUND_STYLE });
            icon.Add(new VisualElement { name = RESOURCE_ICON_OUTLINE_STYLE });
            icon.AddToClassList(RESOURCE_ICON_STYLE);
            Add(icon);

            // label with value
            valueLabel = new Label() { text = ResourceAmount + Unit };
            valueLabel.AddToClassList(RESOURCE_VALUE_STYLE);
            Add(valueLabel);
        }

        /// <summary>
        /// With thresholds on, the first entry whose amount is at most the value adds a space and
        /// its suffix; the number itself is not scaled. Example with thresholds (1000, "k"), (100,
        /// "h") and Unit "t": 250 gives "250t h", and 50 gives "50t".
        /// </summary>
        public void SetValue(int value, bool useThresholds = true)
        {
            ResourceAmount = value;
            var threshold = "";
            if (useThresholds)
                // потолок для округления 
                foreach (var thresh in thresholds)
                    if (ResourceAmount >= thresh.Item1)
                    {
                        threshold = " " + thresh.Item2;
                        break;
                    }

            valueLabel.text = ResourceAmount + Unit + threshold;
        }

        public void SetThresholds(List<Tuple<int, string>> thresholds)
        {
            // Stores the caller's list itself and sorts it in place, so the caller's list takes on
            // the new order too.
            this.thresholds = thresholds;
            
            // ставим меньшее значение порога последним дальше если пришедший список не по порядку
                this.thresholds.Sort((x,y) =>
            {
                // Returning 1 when y is larger puts larger amounts first. For example, [(100, a),
                // (1000, b)] becomes [(1000, b), (100, a)], so SetValue meets the highest matching
                // threshold first.
                if (y.Item1 > x.Item1) return 1;
                else return -1;
            });
        }
    }
}
