/*
 * Acts as the scene's HUD coordinator. In Awake it gathers every HUDElement component beneath it
 * into HUDElements, keyed by EHUDElement through the type-name table HUDElementKinds. It hooks
 * into game session events in Awake and into settings and cryptic gameplay events in Start, and
 * the latter are held in listeners until OnDestroy. Input callbacks, paired in OnEnable and
 * OnDisable, toggle the whole document root and hold the Keybinds element open while extended info
 * is held. Hiding an element through ToggleHUDElementActivation only takes effect when nothing
 * else has activated it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.UI;
using SYSALIN.Network;
using UI;
using UnityEngine;
using UnityEngine.UIElements;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Utils;
using SYSALIN.Client.UI;
using UI.Settings;
using UnityEngine.InputSystem;
using UnityEngine.Serialization;
using UI.Core;

namespace UI.MainHUD
{
    public partial class MainHUDUI : ToolClasses.Singleton<MainHUDUI>
    {
        /// <summary>
        /// This holds the subscriptions made in Start and is disposed in OnDestroy.
        /// </summary>
        public readonly AutoUnsubscribeCollection listeners = new();
        public UIDocument  doc;
        public AspectRatioVE hudAspectController;
        /// <summary>
        /// This is filled in Awake. A component whose exact type name is missing from
        /// HUDElementKinds is left out, and a later component of the same kind replaces an earlier
        /// one.
        /// </summary>
        public Dictionary<EHUDElement, HUDElement> HUDElements = new Dictionary<EHUDElement, HUDElement>();

        /// <summary>
        /// The kind of each HUD element the HUD holds, by its class; CoopBuddies and ClassAbility
        /// are looked up by name as their classes are left out of the build.
        /// </summary>
        public static readonly Dictionary<string, EHUDElement> HUDElementKinds = new Dictionary<string, EHUDElement>
        {
            { nameof(ShipInfoHUD), EHUDElement.ShipInfo },
            { "CoopBuddiesPanel", EHUDElement.CoopBuddies },
            { nameof(PlayerHUD), EHUDElement.PlayerHUD },
            { nameof(SubtitlesUIController), EHUDElement.Subtitles },
            { nameof(HUDInteractionInfo), EHUDElement.InteractionInfo },
            { nameof(ReticleDisplayHUD), EHUDElement.Reticle },
            { nameof(ContextInfoDisplay), EHUDElement.ContextInfo },
            { nameof(MissionListUIController), EHUDElement.Missions },
            { nameof(WarningDisplay), EHUDElement.Warnings },
            { nameof(SectorTwistDisplayer), EHUDElement.Twists },
            { nameof(HintDisplay), EHUDElement.Hints },
            { nameof(RuntimeRewardsDisplay), EHUDElement.CodexRewards },
            { nameof(JetpackWarningDisplay), EHUDElement.JetpackWarning },
            { "ClassAbilityDisplay", EHUDElement.ClassAbility },
            { nameof(ThreatPanelController), EHUDElement.ThreatPanel },
            { nameof(PirateBountyHUD), EHUDElement.PirateBounty },
        };

        /// <summary>
        /// Because this is static, the toggled state is shared and outlives this object.
        /// ToggleInputPerformed flips it on each accepted press.
        /// </summary>
        [NonSerialized] public static bool UIToggleState = true; //For Input performed/canceled event
        [NonSerialized] public bool _uiToggleAllowed = true; //UI Toggle key can be restricted by having an Action
        /// <summary>
        /// This is true only while the show-extended-info action is held, and OnDestroy resets it.
        /// </summary>
        [NonSerialized] public static bool ExtendedUIState = false; //Extended Info via Tab - Show Keybinds, Caterpillar Info, etc

        public override void Awake()
        {
            base.Awake();
            doc = GetComponent<UIDocument>();
            hudAspectController = gameObject.GetComponentInChildren<AspectRatioVE>();
            // The true argument includes inactive children. Matching is on GetType().Name, so a
            // subclass with a different name is not registered.
            foreach (var element in GetComponentsInChildren<HUDElement>(true))
            {
                if (HUDElementKinds.TryGetValue(element.GetType().Name, out var kind))
                    HUDElements[kind] = element;
            }

            // This is removed again in OnDestroy, along with the sector listener.
            GameSession.OnGameLoaded.AddListener(InitialBoot);
            
            GameSession.Session_EnterSector.AddListener(OnSectorChanged);

            // A new AutoHidePlayerHealth component is added to the local player's object on each
            // Awake.
            var autoHidePlayerHealth = SYSALIN.Game.Player.Player.Local.gameObject.AddComponent<UI.MainHUD.AutoHidePlayerHealth>();
            // If the setting cannot be read, auto-hide is treated as enabled.
            if(!SettingsData.RetrieveSetting<bool>("Auto Hide Player Health", out var AutoHidePlayerHealth))
            {
                AutoHidePlayerHealth = true; //Temporary fix, 
            }

            if (AutoHidePlayerHealth)
            {
                autoHidePlayerHealth.AutoHidePlayerHealthEnabled();
            }
            else
            {
                autoHidePlayerHealth.AutoHidePlayerHealthDisabled();
            }
        }

        public void Start()
        {
            // The subscriptions are stored in listeners. Because of the ?. checks, nothing
            // subscribes to the cryptic events if ViewEventBus.Instance is null.
            listeners.Add(SettingsData.OnSettingCallbacks.DefaultIfEmpty("UI_Layout_Option", OnSettingsChanged));
            SYSALIN.Client.ViewEventBus.Instance?.OnCrypticGameplayStarted.Subscribe(HideCursor, listeners);
            SYSALIN.Client.ViewEventBus.Instance?.OnCrypticGameplayStopped.Subscribe(ShowCursor, listeners);
        }

        public void OnSettingsChanged()
        {
            // A missing layout setting counts as false, which turns the aspect controller off.
            SetAspectControllerActive(SettingsData.RetrieveSetting("UI_Layout_Option", out bool value) ? value : false);
        }

        public void SetAspectControllerActive(bool state)
        {
            hudAspectController.SetActive(state);
        }

        /// <summary>
        /// This relies on a PlayerHUD being registered and started, since keybindsContainer is only
        /// assigned in PlayerHUD.Start.
        /// </summary>
        public void SetKeybindsVisibility(bool showKeybindsValueAsBool)
        {
            PlayerHUD playerHud = GetHUDElement<PlayerHUD>();
            playerHud.keybindsContainer.SetDisplay(showKeybindsValueAsBool);
        }

        public void OnSectorChanged(GameSessionSector obj)
        {
            // The bounty element changes only when the setting exists. A true value hides it.
            if(SettingsData.RetrieveSetting("HidePirateBountyUI", out bool value))
            {
                bool shouldShowPirate = !value;
                SetHUDElementActivation(EHUDElement.PirateBounty, shouldShowPirate);
            }
        }

        public void HideCursor(CrypticCore core)
        {
            // The cursor is hidden only while the player is possessed.
            if(!InputControl.UnPossessed)
               SYSALIN.Input.CursorVisibilityControl.SetCursorVisible(false);
        }

        public void ShowCursor()
        {
            var cursorVis = SettingsData.RetrieveSetting<bool>("Cursor_Option", out var value);
            // The cursor is shown when the player is possessed and either out_IsOpen is true or
            // Cursor_Option was found and is true. If the setting is missing, cursorVis is false
            // and out_IsOpen alone decides.
            SYSALIN.Input.CursorVisibilityControl.SetCursorVisible(!InputControl.UnPossessed && (PlayerController.Instance.out_IsOpen.Value || (cursorVis && value)));
        }

        public void InitialBoot(InteractionMode mode)
        {
            //Show Cursor
            ShowCursor();

            // These deactivations follow ToggleHUDElementActivation's rule, so an element that
            // still has activators stays on.
            ToggleHUDElementActivation(EHUDElement.PirateBounty, false);
            ToggleHUDElementActivation(EHUDElement.Keybinds, false);

        }

        public void LocalPlayerInteractionStateChanged(InteractionMode interactionMode)
        {
        }

        public void HUDElementActivationStatusChanged(int id, bool activationState)
        {
            // The PirateBountyHUD is fetched whatever the id is. Every id other than the single
            // handled case is ignored.
            var hudElement = GetHUDElement<PirateBountyHUD>();
            switch (id)
            {
                case 4://PirateHunt;
                    hudElement.SetKillsUntilBountyDisplay(activationState);
                    break;
            }
        }

        /// <summary>
        /// This switches the aspect-controlled HUD and then re-evaluates cursor visibility.
        /// </summary>
        public void EnableUI(bool enable)
        {
            hudAspectController.SetActive(enable);
            ShowCursor();
        }

        public void OnMenuVisibilityChanged(bool menuVisible)
        {
            EnableUI(!menuVisible);
        }

        public void OnEnable()
        {
            // Each += here has a matching -= in OnDisable, so the handlers do not stay attached
            // across disable and enable cycles.
            CGInput.Controls.GeneralUI.ToggleUI.performed += ToggleInputPerformed;
            CGInput.Controls.GeneralUI.ToggleUI.canceled += ToggleInputCanceled;

            CGInput.Controls.InGameHud.ShowExtendedInfo.performed += OnShowExtendedInfoPerformed;
            CGInput.Controls.InGameHud.ShowExtendedInfo.canceled += OnShowExtendedInfoCanceled;
        }

        public void OnDisable()
        {
            CGInput.Controls.GeneralUI.ToggleUI.performed -= ToggleInputPerformed;
            CGInput.Controls.GeneralUI.ToggleUI.canceled -= ToggleInputCanceled;

            CGInput.Controls.InGameHud.ShowExtendedInfo.performed -= OnShowExtendedInfoPerformed;
            CGInput.Controls.InGameHud.ShowExtendedInfo.canceled -= OnShowExtendedInfoCanceled;
        }

        public void OnDestroy()
        {
            GameSession.OnGameLoaded.RemoveListener(InitialBoot);
            GameSession.Session_EnterSector.RemoveListener(OnSectorChanged);
            //Reset HUD Element Activation States to Default
            foreach (var hudElementKvp in HUDElements)
            {
                // Each registered element goes back to its defaultActivator state.
                hudElementKvp.Value.SetActive(hudElementKvp.Value.defaultActivator.activated);
            }

            //Keybinds are being disabled by ontoggle
            ExtendedUIState = false;
            // UIToggleState and ExtendedUIState are static and survive this object, so the keybind
            // state is reset explicitly.
            ToggleHUDElementActivation(EHUDElement.Keybinds, false);
            listeners.Dispose();
        }

        public void ToggleInputPerformed(InputAction.CallbackContext obj)
        {
            // The toggle is ignored while the sector-switch menu or the main menu is active, or
            // when _uiToggleAllowed is false. Otherwise it shows or hides the whole document root.
            var isSwitchSectorMenu = SwitchingSectorsCtrlBehaviour.IsActive;
            var isMainMenu = MenuController.Instance.gameObject.activeSelf;
            if(_uiToggleAllowed && !isSwitchSectorMenu && !isMainMenu)
            {
                UIToggleState = !UIToggleState;
                doc.rootVisualElement.SetDisplay(UIToggleState);
            }
        }

        
        /// <summary>
        /// Performed fires on press and canceled fires on release, so the keybinds show only while
        /// the key is held.
        /// </summary>
        public void OnShowExtendedInfoPerformed(InputAction.CallbackContext context)
        {
            ExtendedUIState = true;
            ToggleHUDElementActivation(EHUDElement.Keybinds, true);
        }

        public void OnShowExtendedInfoCanceled(InputAction.CallbackContext context)
        {
            ExtendedUIState = false;
            ToggleHUDElementActivation(EHUDElement.Keybinds, false);
        }

        #region HUD Element Activation Control

        /// <summary>
        /// Activation is always applied. Deactivation is applied only when the element's activators
        /// list is empty, so an element with one activator ignores a false here.
        /// </summary>
        public void ToggleHUDElementActivation(EHUDElement element, bool activated)
        {
            if (activated)
            {
                HUDElements[element]?.SetActive(activated);
            }
            else if (HUDElements[element]?.activators.Count == 0)
            {
                HUDElements[element]?.SetActive(activated);
            }
        }

        public void ToggleVisibility(EHUDElement element, bool visibility)
        {
            HUDElements[element]?.Visibility(visibility);
        }

        #endregion

        #region HUD Reference Methods

        /// <summary>
        /// This returns the first registered element whose runtime type is exactly T, or null if
        /// there is none. A subclass of T is not matched.
        /// </summary>
        public T GetHUDElement<T>() where T : HUDElement
        {
            if(HUDElements == null)
            {
                Debug.Log($"[HUD] - Reference method called. HUD Element dictionary is null");
                return default;
            }

            var element = HUDElements.Values.FirstOrDefault(t => t.GetType().Equals(typeof(T)));
            return element is T t ? t : default(T);
        }

        #endregion
    }
}
