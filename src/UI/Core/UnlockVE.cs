/*
 * Builds a reward tile from an icon wrapper, a quantity label, a background and borders. Init
 * finds the reward entry whose symbol matches the given GUID and, if its value is a Provider, lets
 * it style the icon. The "new" flag and the quantity text are the only other state. The UXML
 * traits build the children and then initialise the tile from the tree asset's userData when it is
 * a GUIDUnion.
 */
using Opsive.Shared.Events;
using System;
using System.Linq;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    public partial class UnlockVE : VisualElement
    {
        public const string UNLOCK_STYLE = "metem-unlock";
        public const string ICON_STYLE = "metem-unlock-icon";
        public const string BORDER_STYLE = "metem-unlock-border";
        public const string BACKGROUND_STYLE = "metem-unlock-background";
        public const string QUANTITY_STYLE = "metem-reward-quantity";
        public Manipulator hoverManipulator;
        public const string NEW_STYLE = "metem-unlock--new";

        /// <summary>
        /// Marks an unlock the player has not seen yet.
        /// </summary>
        public bool IsNew
        {
            // The flag lives only in the class list, so USS drives how a new unlock looks.
            get => ClassListContains(NEW_STYLE);
            set => EnableInClassList(NEW_STYLE, value);
        }

        public VisualElement icon;
        public Label quantityLabel;
        public int quantity;
        public int Quantity {
            get {
                return quantity;
            }

            set {
                // The label changes only when the value changes. The field starts at 0 while the
                // label starts as "x1". The field keeps the raw value, but the text is formatted
                // from value.Max(1).
                if (quantity != value) {
                    quantity = value;
                    quantityLabel.text = $"x{Utils.GetNiceFormatFromInt(value.Max(1))}";
                }
            }
        }

        public void SetupContainers()
        {
            var borders = new VisualElement();
            borders.AddToClassList(BORDER_STYLE);
            var background = new VisualElement();
            background.AddToClassList(BACKGROUND_STYLE);

            var i = new VisualElement();
            icon = new VisualElement();
            icon.AddToClassList(ICON_STYLE);
            // The icon and label do not take pointer input, so pointer events reach the tile
            // instead.
            icon.pickingMode = PickingMode.Ignore;
            i.Add(icon);

            hoverManipulator = new HoverVE(icon);

            quantityLabel = new Label($"x1");
            quantityLabel.pickingMode = PickingMode.Ignore;
            quantityLabel.AddToClassList(QUANTITY_STYLE);

            // Children draw in the order they are added, later ones over earlier, unless USS
            // changes it.
            Add(i);
            Add(quantityLabel);
            Add(background);
            Add(borders);

        }

        public void Init(GUIDUnion data)
        {

            // When no entry matches the GUID, or its value is not a Provider, the icon is left
            // unchanged.
            if (Data.Instance.GameSettings.Player.Rewards.IReferences.UniqueInstances.FirstOrDefault(x => x.Symbol == data.Guid) is { } ss
                && ss.Value is Provider p)
            {
                p.Apply(icon);            
            } 
        }

        public void SetQuantity(int value)
        {
            Quantity = value;
        }

        public new class UnlockTraits : VisualElement.UxmlTraits
        {
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
                // The containers are built before Init runs, because Init writes to icon.
                if (ve is UnlockVE) {
                    (ve as UnlockVE).SetupContainers();
                    Optional.Ref<UnlockVE>(ve as UnlockVE).Do(unlock =>
                    {
                        if (cc.visualTreeAsset.userData is GUIDUnion union)
                            unlock.Init(union);
                    });
                }
            }
        }
    }
}
