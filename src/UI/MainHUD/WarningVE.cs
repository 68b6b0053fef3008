/*
 * A HUD warning banner: a container holding a message label between two decorative bars, followed
 * by an icon and its outline. The whole banner is shown or hidden by toggling the WARNING_HIDDEN
 * class. UXML fills WarningMessage and WarningType through the traits class. At runtime, Init sets
 * the text and icon sprite, SetTheme adds a theme class, and Show, Hide and Blink switch
 * visibility, with Blink running as a coroutine on CoroutineHelper.Current.
 */
using System;
using System.Collections;
using SYSALIN.Game.Scenarios.Actions;
using Client.Player.Interactions;
using Sirenix.Utilities;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    public partial class WarningVE : StateVE
    {
        public const string WARNING_STYLE = "hud-warning";
        public const string WARNING_ICON = "hud-warning-icon";
        public const string WARNING_ICON_OUTLINE = "hud-warning-icon-outline";
        public const string WARNING_LABEL = "hud-warning-label";
        public const string WARNING_DECO_BAR = "hud-warning-deco-bar";
        public const string WARNING_MESSAGE_CONTAINER = "hud-warning-message-container";
        public const string WARNING_THEME = "hud-warning-theme";
        public const string WARNING_HIDDEN = "hud-warning-hidden";

        public string _warningMessage;

        public ShowHeader.EMessageType _warningType;

        public VisualElement icon1;
        public VisualElement icon2;
        public VisualElement deco_top;
        public VisualElement deco_bottom;

        public Label message;


        public const string BLINK_ANIM = "hud-warning-blink";

        public string WarningMessage
        {
            get => _warningMessage;
            set => _warningMessage = value;
        }

        public ShowHeader.EMessageType WarningType
        {
            get => _warningType;
            set => _warningType = value;
        }

        // класс для парсинга атрибутов из uxml
        public new class WarningVETraits : VisualElement.UxmlTraits
        {
            /// <summary>
            /// Default text used when the UXML omits warning-message.
            /// </summary>
            public UxmlStringAttributeDescription warningMessage = new UxmlStringAttributeDescription()
                { name = "warning-message", defaultValue = "Warning text comes here" };

            public UxmlEnumAttributeDescription<ShowHeader.EMessageType> warningType =
                new UxmlEnumAttributeDescription<ShowHeader.EMessageType>()
                    { name = "warning-type", defaultValue = ShowHeader.EMessageType.WarningToShip };

            /// <summary>
            /// Runs after the constructor has built the label, so these values do not reach the
            /// label text. An element that is not a WarningVE throws at the cast.
            /// </summary>
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                (ve as WarningVE)!.WarningMessage = warningMessage.GetValueFromBag(bag, cc);
                (ve as WarningVE)!.WarningType = warningType.GetValueFromBag(bag, cc);
            }
        }

        public WarningVE()
        {
            SetupContainers();
            AddToClassList(WARNING_STYLE);
        }

        public void SetupContainers()
        {
            message = new Label();
            // Read once, at construction time, before the traits set WarningMessage; only Init
            // changes the label text later.
            message.text = WarningMessage;
            icon1 = new VisualElement();
            icon2 = new VisualElement();
            // The icons and the container are identified by name, while the bars and the label use
            // classes, so USS targets them with #name and .class selectors respectively.
            icon2.name = WARNING_ICON_OUTLINE;
            icon1.name = WARNING_ICON;
            deco_bottom = new VisualElement();
            deco_top = new VisualElement();
            var container = new VisualElement();

            deco_bottom.AddToClassList(WARNING_DECO_BAR);
            deco_top.AddToClassList(WARNING_DECO_BAR);
            message.AddToClassList(WARNING_LABEL);
            container.name = WARNING_MESSAGE_CONTAINER;

            container.Add(deco_top);
            container.Add(message);
            container.Add(deco_bottom);
            Add(container);
            Add(icon1);
            Add(icon2);
        }

        /// <summary>
        /// Each of blinkCount cycles shows the banner for the (1 − onRatio) share of its slice and
        /// hides it for the onRatio share. endCallback then runs with the banner left hidden.
        /// Example: 3000 ms, 3 blinks and onRatio 0.25 give 1 s cycles, 0.75 s shown and 0.25 s
        /// hidden. With blinkCount 0 the loop is skipped and the callback runs at once.
        /// </summary>
        public void Blink(int messageDurationMS, int blinkCount, float onRatio, Action endCallback)
        {
            IEnumerator Update()
            {
                for (var i = 0; i < blinkCount; ++i)
                {
                    EnableInClassList(WARNING_HIDDEN, false);
                    yield return new WaitForSeconds(messageDurationMS / 1000f / blinkCount * (1 - onRatio));
                    EnableInClassList(WARNING_HIDDEN, true);
                    yield return new WaitForSeconds(messageDurationMS / 1000f / blinkCount * onRatio);
                }

                endCallback?.Invoke();
            }

            // A VisualElement cannot start coroutines itself, so the shared CoroutineHelper host
            // runs this one.
            CoroutineHelper.Current.StartCoroutine(Update());
        }

        public void AbilityAnimationStep()
        {
            // Clears the hidden class on the outline icon, then on the banner itself.
            for (var i = 0; i < 4; i++) icon2.EnableInClassList(WARNING_HIDDEN, false);
            EnableInClassList(WARNING_HIDDEN, false);
        }


        public void SetTheme(ShowHeader.EMessageType v)
        {
            // Only adds a theme class; nothing here removes one, and other message types add none.
            switch (v)
            {
                case ShowHeader.EMessageType.WarningToShip:
                    EnableInClassList("hud-warning-theme-crimson", true);
                    break;
                case ShowHeader.EMessageType.Ability:
                    EnableInClassList("hud-warning-theme-ability", true);
                    break;
            }
        }

        public void Init(string body, Sprite sprite)
        {
            message.text = body;
            var image = new StyleBackground(StyleKeyword.Null)
            {
                value = new Background
                {
                    sprite = sprite
                }
            };
            // The same sprite background goes on both icon layers, and the banner is then made
            // visible.
            icon1.style.backgroundImage = image;
            icon2.style.backgroundImage = image;
            EnableInClassList(WARNING_HIDDEN, false);
        }

        public void Show()
        {
            EnableInClassList(WARNING_HIDDEN, false);
        }

        public void Hide()
        {
            EnableInClassList(WARNING_HIDDEN, true);
        }
    }
}
