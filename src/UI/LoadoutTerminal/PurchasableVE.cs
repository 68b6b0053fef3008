/*
 * One row of a purchasable list. The constructor loads the row layout, makes a fixed "Locked"
 * context and attaches a tooltip whose item info comes from Data, then waits for attachment to
 * subscribe to locale changes. Init stores the item and fills the name label; SetState stores the
 * affordance as the base state.
 */
using Client;
using Client.Player.Interactions;
using UI.Core;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UIElements;
using SYSALIN.Client.Player.Interactions;
using UI.Fabricator;
namespace UI.LoadoutTerminal
{
    public partial class PurchasableVE : StateVE
    {
        public enum EAffordance
        {
            affordable,
            notAffordable
        }

        public const string UNLOCKED_ITEM = "purchasable-item-lock";
        public const string PURCHASABLE_RARITY_STATE = "purchasable-rarity";
        public const string PURCHASABLE_STATE = "purchasable-state";
        public const string LOCKED_STATE = "locked";
        public const string UNLOCKED_STATE = "unlocked";
        public System.Action OnSelected;
        public PurchasableItem itemData;
        public ContextInfoViewModel lockContext;
        public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> tooltipManipulator;
        public VisualElement icon;
        public Label nameLabel;
        public Label costLabel;
        public bool init;
        public PurchasableItem Data
        {
            get
            {
                return itemData;
            }

            set
            {
                itemData = value;
            }
        }
        public void SetState(PurchasableVE.EAffordance s)
        {
            EState = s;
        }
        public void Setup(AttachToPanelEvent v)
        {
            // Unregisters itself, so the locale subscription below is made once per row.
            UnregisterCallback<AttachToPanelEvent>(Setup);
            this.Q<Label>("purchasable-item-name_label");
            this.Q<Label>("purchasable-item-name_label");
            UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocaleChanged += Relocalize;
        }
        public void Init(PurchasableItem data)
        {
            Data = data;
            if (Data != null)
            {
                // Labels and icon are looked up only on the first Init with data; the icon
                // background and rarity class set here stay from that item, while the name text
                // below is rewritten on every call.
                if (nameLabel == null)
                {
                    nameLabel = this.Q<Label>("purchasable-item-name_label");
                    costLabel = this.Q<Label>("purchasable-item-name_label");
                    if (Data.GUID.Derived == 4)
                    {
                        icon = this.Q<VisualElement>("purchasable-item-icon");
                        icon.pickingMode = PickingMode.Ignore;
                        icon.style.backgroundImage = new StyleBackground(Data.GUID.AppearanceData.Icon);
                        // Class name is the prefix plus the rarity level's string form.
                        string rarityClass = "purchasable-rarity__" + Data.GUID.AppearanceData.RarityLevel;
                        EnableInClassList(rarityClass, true);
                    }
                }

                // GUIDs with Derived 7 show the character name; all others show Data.Context.Text,
                // so their Context must be set.
                nameLabel.text = Data.GUID.Derived == 7 ? Game.Character.GetCharacterName(Data.GUID) : Data.Context.Text;
            }
        }
        public void Relocalize(Locale obj)
        {
        }
        public PurchasableVE()
        {
            LoadLayoutChildAtRuntimeAndOverrideStyle(this, FabricatorTerminal.visualsFor.LrpInventoryItemLayout, "LoadoutTerminal/PurchasableItem.uxml");
            lockContext = new ContextInfoViewModel
            {
                State = EContextInfoState.Inactive,
                Text = "Locked",
                Override = false
            };
            tooltipManipulator = new TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>(new ContextHoverData
            {
                LockInfo = lockContext,
                ItemInfo = (() => Data.Context)
            });
            // Looked up inside the layout loaded above, so that load must come first.
            tooltipManipulator.Provider = this.Q<ContextInfoTooltipVE>();
            this.AddManipulator(tooltipManipulator);
            RegisterCallback<AttachToPanelEvent>(Setup);
        }
    }
}
