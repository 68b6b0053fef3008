/*
 * Builds a reward tile with an icon, a name label and a quantity label, and fills them from a
 * RewardModel whose kind picks the icon and the name. Elements come from UXML, where RewardTraits
 * sets rarity, name, capitalization and display mode in a fixed order, or from code through Create
 * or the data constructor, which run SetupContainers before Init. Setting RewardModel re-runs Init
 * and then raises ModelChanged. Changing Rarity moves the element between StateVE states named
 * after the rarity values.
 */
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.UIElements;

using SYSALIN.Rewards;

namespace UI.Rewards
{
    public partial class RewardVE : StateVE
    {
        #region Constants
        /// <summary>
        /// These are USS class names; each child gets its matching class, and the icon, name and
        /// quantity children also use the same string as their element name.
        /// </summary>
        public const string REWARD_STYLE = "metem-reward";
        public const string CONTAINER_STYLE = "metem-reward-container";
        public const string RARITY_STYLE = "metem-reward-rarity";
        public const string MASK_STYLE = "metem-reward-mask";
        public const string ICON_STYLE = "metem-reward-icon";
        public const string BORDER_STYLE = "metem-reward-border";
        public const string BACKGROUND_STYLE = "metem-reward-background";
        public const string NAME_STYLE = "metem-reward-name";
        public const string QUANTITY_STYLE = "metem-reward-quantity";
        public const string SHORT_DISPLAY_STYLE = "metem-reward-short-display";

        /// <summary>
        /// Added in Init to a reward that is neither route nor ship and whose quantity is 0.
        /// </summary>
        public const string EMPTY = "metem-reward__empty";
        #endregion

        #region Classes

        #region UXML
        public class RewardTraits : VisualElement.UxmlTraits
        {
            public readonly UxmlEnumAttributeDescription<RarityType> rarity = new UxmlEnumAttributeDescription<RarityType>()
            {
                name = "rarity",
                defaultValue = RarityType.Common
            };

            public readonly UxmlIntAttributeDescription quantity = new UxmlIntAttributeDescription()
            {
                name = "quantity",
                defaultValue = 0
            };

            public readonly UxmlStringAttributeDescription name = new UxmlStringAttributeDescription()
            {
                name = "name",
                defaultValue = string.Empty
            };

            /// <summary>
            /// Defaults to true for UXML elements, while the capitalizeName field defaults to false
            /// for elements built in code.
            /// </summary>
            public readonly UxmlBoolAttributeDescription capitalizeName = new UxmlBoolAttributeDescription()
            {
                name = "capitalizeName",
                defaultValue = true
            };
            
            public readonly UxmlBoolAttributeDescription fullDisplay = new UxmlBoolAttributeDescription()
            {
                name = "fullDisplay",
                defaultValue = false
            };

            /// <summary>
            /// Order matters here. ItemName runs while capitalizeName is still false, and
            /// CapitalizeName then uppercases the label text, so a name "Core" with the default
            /// true ends as "CORE". FullDisplay runs last and overrides the name label display that
            /// ItemName chose.
            /// </summary>
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext creationContext)
            {
                base.Init(ve, bag, creationContext);

                ((RewardVE)ve).Rarity = rarity.GetValueFromBag(bag, creationContext);
                ((RewardVE)ve).Quantity = quantity.GetValueFromBag(bag, creationContext);
                ((RewardVE)ve).ItemName = name.GetValueFromBag(bag, creationContext);
                ((RewardVE)ve).CapitalizeName = capitalizeName.GetValueFromBag(bag, creationContext);
                ((RewardVE)ve).FullDisplay = fullDisplay.GetValueFromBag(bag, creationContext);
                
            }
        }
        #endregion
        #endregion

        #region Properties
        public RarityType rarity;

        public int quantity;

        public string itemName;

        public bool capitalizeName = false;

        public Manipulator hoverManipulator;

        public bool fullDisplay;
        #endregion

        #region Elements
        public VisualElement icon;

        public Label nameLabel;

        public Label quantityLabel;

        public Label rewardDescriptionLabel = new Label();

        public Label rewardRarityLabel = new Label();
        #endregion

        #region Data
        public RewardModel Data;

        /// <summary>
        /// Set when the shown reward is one the player already had.
        /// </summary>
        public bool IsDuplicate;

        /// <summary>
        /// Raised each time a reward is shown through RewardModel.
        /// </summary>
        public event System.Action ModelChanged;

        /// <summary>
        /// The shown reward; setting it shows the new reward and raises ModelChanged.
        /// </summary>
        public RewardModel RewardModel
        {
            get => Data;
            set
            {
                // Init runs first so that ModelChanged handlers see the new Data.
                Init(value);
                ModelChanged?.Invoke();
            }
        }

        public static RewardVE Create(RewardModel data) => new RewardVE(data);

        #endregion

        #region Accessors
        public RarityType Rarity
        {
            get => rarity;
            set
            {
                // Unselect reads the old rarity before the field changes, so Common to Rare leaves
                // the "Common" state and then selects "Rare".
                Unselect(Rarity.ToString());
                rarity = value;
                Select(value.ToString());
            }
        }

        public int Quantity
        {
            get => quantity;
            set
            {
            }
        }

        public string ItemName
        {
            get => itemName;
            set
            {
                itemName = value;

                // An empty name hides the label and any other value shows it, uppercased when
                // capitalizeName is set.
                nameLabel.style.display = value != string.Empty ? DisplayStyle.Flex : DisplayStyle.None;
                nameLabel.text = capitalizeName ? value.ToUpper() : value;
            }
        }

        public bool CapitalizeName
        {
            get => capitalizeName;
            set
            {
                capitalizeName = value;
                // This only uppercases, so turning it off keeps text that was already uppercased.
                nameLabel.text = capitalizeName ? nameLabel.text.ToUpper() : nameLabel.text;
            }
        }

        
        public bool FullDisplay
        {
            get => fullDisplay;
            set
            {
                fullDisplay = value;
                // The name label is hidden unless full display is on, whatever the name is.
                nameLabel.style.display = fullDisplay ? DisplayStyle.Flex : DisplayStyle.None;
            }
        }

        #endregion

        public RewardVE()
        {
            AddToClassList(REWARD_STYLE);
            // The children must exist before any accessor runs, because ItemName, CapitalizeName,
            // FullDisplay and Init all write to nameLabel.
            SetupContainers();
        }

        public RewardVE(RewardModel data) : this()
        {
            Init(data);
        }

        public void SetupContainers()
        {
            icon = new VisualElement()
            {
                name = ICON_STYLE
            };
            icon.AddToClassList(ICON_STYLE);

            nameLabel = new Label()
            {
                name = NAME_STYLE
            };
            nameLabel.AddToClassList(NAME_STYLE);
            // The name label also carries the short display class.
            nameLabel.AddToClassList(SHORT_DISPLAY_STYLE);

            quantityLabel = new Label()
            {
                name = QUANTITY_STYLE
            };
            quantityLabel.AddToClassList(QUANTITY_STYLE);

            Add(icon);
            Add(nameLabel);
            Add(quantityLabel);

            // Hover handling comes from a manipulator bound to this element.
            this.AddManipulator(new UncommonHoverLootManipulator(this));
        }

        public void Init(RewardModel data)
        {
            Data = data;

            // Route rewards use Common rarity, a fixed squadron icon and the controller's route
            // name, and they return before the empty check.
            if (data.Type == RewardType.Route)
            {
                Rarity = RarityType.Common;
                Quantity = data.Quantity;

                icon.style.backgroundImage = Resources.Load<Texture2D>("Icons/Rewards/icon_squadron");
                nameLabel.text = capitalizeName ? data.Controller.data.routeName.ToUpper() : data.Controller.data.routeName;
                return;
            }

            if (data.Type == RewardType.Ship)
            {
                // Ship rewards take their rarity, icon path and name from the ship model.
                BaseFleetShipModel fleetShipModel = data.Value as BaseFleetShipModel;

                Rarity = fleetShipModel.Rarity;
                Quantity = data.Quantity;

                icon.style.backgroundImage = Resources.Load<Texture2D>(fleetShipModel.AssetInfo.IconImage);
                nameLabel.text = capitalizeName ? fleetShipModel.Name.ToUpper() : fleetShipModel.Name;
                return;
            }

            // This is reached only for rewards that are neither route nor ship.
            if(data.Quantity == 0)
                AddToClassList(EMPTY);

            Rarity = data.Value.Rarity;
            Quantity = data.Quantity;

            // The icon path uses the absolute value of the rarity's numeric value, so a value of 3
            // or of -3 loads icon_loot_3 either way.
            int rarityIndex = (int)data.Value.Rarity;
            rarityIndex = Mathf.Abs(rarityIndex);

            this.icon.style.backgroundImage = Resources.Load<Texture2D>($"Icons/Rewards/icon_loot_{rarityIndex}");

            // Names are written straight to nameLabel.text, so itemName and the label's display
            // stay as they were. Modules, power cores and components show the LootName of their
            // compiled form, pilots show their model name, and any other type keeps the previous
            // text.
            switch (data.Value.Type)
            {
                case EntityType.Module:
                    ItemModuleModel itemModule = data.Value as ItemModuleModel;
                    ItemModule cItemModule = itemModule.Compile();
                    nameLabel.text = capitalizeName ? cItemModule.LootName.ToUpper() : cItemModule.LootName;
                    break;
                case EntityType.PowerCore:
                    PowerCoreItemModel powerCoreModel = data.Value as PowerCoreItemModel;
                    PowerCoreItem cPowerCoreItem = powerCoreModel.Compile();
                    nameLabel.text = capitalizeName ? cPowerCoreItem.LootName.ToUpper() : cPowerCoreItem.LootName;
                    break;
                case EntityType.Pilot:
                    PilotModel pilotModel = data.Value as PilotModel;
                    nameLabel.text = capitalizeName ? pilotModel.Name.ToUpper() : pilotModel.Name;
                    break;
                case EntityType.Component:
                    ItemComponentModel itemComponentModel = data.Value as ItemComponentModel;
                    ItemComponent cItemComponent = itemComponentModel.Compile();
                    nameLabel.text = capitalizeName ? cItemComponent.LootName.ToUpper() : cItemComponent.LootName;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the value and shows it only when it is positive: 3 shows "3", while 0 or a
        /// negative value hides the label and clears its text.
        /// </summary>
        public void SetQuantity(int value)
        {
            quantity = value;

            quantityLabel.style.display = quantity > 0 ? DisplayStyle.Flex : DisplayStyle.None;
            quantityLabel.text = quantity > 0 ? Quantity.ToString() : string.Empty;
        }
    }
}
