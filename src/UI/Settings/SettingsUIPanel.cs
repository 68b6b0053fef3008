/*
 * The settings menu screen. OnInitialize wires locale, platform-restriction and device-change
 * events, builds one Settings module per tab on the UIDocument, then enters and applies once. A
 * SettingsMemento holding a clone of GameSettings.get is replaced by DiscardChanges on enter,
 * apply and restore, and its HasChanges decides whether quitting or restoring asks through
 * leavePopup. ApplyChanges applies the snapshot, caches each row's value and saves to file, and
 * Restore resets and re-inits every row before applying. OnUpdate animates scale and opacity from
 * the transition time.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UI.Core;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.UIElements;
using Opsive.Shared.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using FMODUnity;
using UI.Settings;
using System.Linq;
using UnityEngine;
using UI.Popup;

using UnityEngine.InputSystem;

using PlayFab;
using SYSALIN.Math;

namespace UI.Settings
{
    [RequireComponent(typeof(UIDocument))]
    public partial class SettingsUIPanel : MenuScreen, NavigatableUI
    {
        /// <summary>
        /// One Settings module per tab, in the order added in OnInitialize; CloseOpenDropdowns,
        /// Restore, ApplyChanges and the tooltip refresh walk every row of each.
        /// </summary>
        public List<Settings> _settings = new();
        public UIDocument _doc;
        public ApplyPopup leavePopup;
        public GameSettings UISettings => GameSettings.get;
        public SettingsTooltipsList TooltipsList;
        /// <summary>
        /// Snapshot made by DiscardChanges, used to check for changes and to apply or reset.
        /// </summary>
        public SettingsMemento _settingsCopy;


        public VisualElement _controllerLayout;
        public TabsRibbon _tabs;

        public NavigatorVE _tabNav;

        public override void OnInitialize()
        {
            PlatformRestrictions.Get().EventOnPlatformRestrictionsUpdated += SetLocalizedPlatformStrings;
            LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;

            GraphicsSettings.SetUICanvasMode();

            // Fills the static tooltip dictionary before the modules are built;
            // SetLocalizedPlatformStrings later rebuilds it for the current platform.
            if (TooltipsList != null)
            {
                TooltipsList.Refresh();
            }
            
            GameSettings.get.Audio.audioSettings.Init();

            _doc = transform.GetComponent<UIDocument>();

            var ve = _doc.rootVisualElement;

            _controllerLayout = ve.Q("controller-layout");

            var tex = Resources.Load<VisualTreeAsset>("Templates/UI_Settings_Tabs");

            _tabs = new TabsRibbon(ve.Q("tab-parent"));

            // Every module gets the same tab template, tab navigator and ribbon, plus the
            // GameSettings sections it edits.
            _settings.Add(new Settings_Gameplay(_doc, tex, _tabNav, _tabs, UISettings.Gameplay));
            _settings.Add(new Settings_Visual(this, _doc, tex, _tabNav, _tabs, UISettings.Visual, UISettings.Graphics, UISettings.DisplaySettings));
            _settings.Add(new Settings_Controls(_doc, tex, _tabNav, _tabs, UISettings.Controls));
            _settings.Add(new Settings_KeyBind(_doc, tex, _tabNav, _tabs, UISettings.Controls.mouse, UISettings.Controls.gamepad, UISettings.KeyBinds));
            _settings.Add(new Settings_Audio(_doc, tex, _tabNav, _tabs, UISettings.Audio));

            // With no UIDocument, the component destroys itself and skips the rest of setup.
            if (!_doc)
            {
                Debug.LogError($"no UIDocument found somewhere in the children of {name}");
                Destroy(this);
                return;
            }

            // OnEnter makes the first snapshot and reloads the rows; ApplyChanges then applies and
            // saves that starting state.
            OnEnterUI();
            OnEnter();

            ApplyChanges();
            _doc.rootVisualElement.focusable = false;

            _doc.rootVisualElement.Q<Button>("buttonRestore").clickable.clicked += TryRestore;
            _doc.rootVisualElement.Q<Button>("buttonApply").clickable.clicked += ApplyChanges;

            _doc.rootVisualElement.Q<Button>("close").clickable.clicked += TryQuit;

            leavePopup.onAcceptCallback += CloseSettings;
            leavePopup.onAlternativeCallback += Restore;

            SetLocalizedPlatformStrings();


            // Any device change re-places the controller layout and rebuilds the platform
            // tooltips.
            InputSystem.onDeviceChange += (InputDevice device, InputDeviceChange change) =>
            {
                SetLayoutBasedOnPlatform();
                SetLocalizedPlatformStrings();
            };

        }

        public void OnDisplayChanged()
        {
            // Only float and int slider rows reload here; other row types keep what they show.
            _doc.rootVisualElement.Query<SliderFloatSettingEntryVE>().ForEach(x => x.Reload());
            _doc.rootVisualElement.Query<SliderIntSettingEntryVE>().ForEach(x => x.Reload());
        }

        public void OnDestroy()
        {
            PlatformRestrictions.Get().EventOnPlatformRestrictionsUpdated -= SetLocalizedPlatformStrings;
            LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
            OnLeaveUI();
        }

        public void DiscardChanges()
        {
            // Replaces the memento with a fresh clone of the current settings, dropping the
            // previous snapshot.
            _settingsCopy = new SettingsMemento()
            {
                settingsInstance = GameSettings.get.Clone()
            };
        }

        public override void OnEnter()
        {
            // Each enter reruns overflow tracking on the first OverflowTooltipVE, then takes a
            // snapshot and reloads every row before placing the layout.
            _doc.rootVisualElement.Query<OverflowTooltipVE>().First().Init();

            DiscardChanges();

            _settings.ForEach(x => x.Update());
            SetLayoutBasedOnPlatform();
        }

        public void SetLocalizedPlatformStrings()
        {
            // The dictionary is rebuilt from scratch on each call. On PlayStation, a key with a
            // PS5 variant uses that text both as its main entry and under key plus
            // "_Playstation_"; elsewhere only the normal text is added. A duplicated key keeps its
            // first entry.
            SettingsTooltipsList.Tooltips = new Dictionary<string, DefaultableLocalizedString>() { };

            foreach (var f in TooltipsList.TooltipsList)
            {
                if (SettingsTooltipsList.Tooltips.ContainsKey(f.Key))
                    continue;

                if (f.AlternativePS5Tooltip && PlatformRestrictions.IsPlaystation())
                {
                    SettingsTooltipsList.Tooltips.Add(f.Key, f.PS5Tooltip);
                    SettingsTooltipsList.Tooltips.Add(f.Key + "_Playstation_", f.PS5Tooltip);
                }
                else
                {
                    SettingsTooltipsList.Tooltips.Add(f.Key, f.TooltipText);
                }
            }

            _settings.ForEach(x =>
            {
                // Each row's tooltip is set again from its cachedTooltipText once the dictionary
                // has changed.
                foreach (var k in x.settings)
                {
                    k.tooltip = k.cachedTooltipText;
                }
            });
        }

        public void SetLayoutBasedOnPlatform()
        {
            // Off PC the controller layout is placed behind the tab-connection element, and on PC
            // in front of it. Each branch moves it only when its parent differs from the element
            // it is compared against.
            if (PlatformRestrictions.Restrictions != PlatformRestriction.PC)
            {
                if (_controllerLayout.parent != _doc.rootVisualElement)
                {
                    _controllerLayout.AddAsSiblingOf(_tabs.ve.Q(null, "tab-connection"));
                    _controllerLayout.PlaceBehind(_tabs.ve.Q(null, "tab-connection"));
                }
            }
            else
            {
                if (_controllerLayout.parent != _tabs.ve)
                {
                    _controllerLayout.AddAsSiblingOf(_tabs.ve.Q(null, "tab-connection"));
                    _controllerLayout.PlaceInFront(_tabs.ve.Q(null, "tab-connection"));
                }
            }
        }

        public override void OnUpdate()
        {
            // Transition time rises by unscaled delta time each frame, 20% slower with reduced
            // motion, clamped to 0..1. For example, at 60 fps with reduced motion it grows by
            // about 0.0133 per frame and takes 1.25 s to reach 1.
            _screenTransitionTime = Mathf.Clamp(_screenTransitionTime + ((GameSettings.get.Visual.reducedMotion ? 0.8f : 1) * Time.unscaledDeltaTime), 0.0f, 1.0f);
            // While exiting, the remapped sigmoid is used as is; on entry, EaseInBack is applied
            // on top of it.
            float value = _comp.PlayingExitAnimation ? Extensions.TimeRemappedSigmoid01.Get(_screenTransitionTime, TWEEN_ANIM_LIMIT) : Easings.EaseInBack(Extensions.TimeRemappedSigmoid01.Get(_screenTransitionTime, TWEEN_ANIM_LIMIT));
            // The eased value lerps scale from MENU_SCREEN_FARAWAY_SCALE to 1 and is also used as
            // opacity.
            _comp.doc.gameObject.transform.localScale = Vector3.Lerp(Vector3.one * MENU_SCREEN_FARAWAY_SCALE, Vector3.one, value);
            _comp.doc.rootVisualElement.style.opacity = value;
        }

        public override void RequestExitMenu()
        {
            TryQuit();
        }

        /// <summary>
        /// Leaving applies and saves the current values, then returns true whatever force is.
        /// </summary>
        public override bool OnExit(bool force = false)
        {
            //apply settings when leaving
            ApplyChanges();

            OnLeaveUI();

            return true;
        }

        public override void SetVisibility(bool visible)
        {
        }

        /// <summary>
        /// The popup is shown even when nothing changed, with the change flag passed in. A false
        /// result closes dropdowns and applies the current values instead of restoring; a true
        /// result restores.
        /// </summary>
        public void TryRestore()
        {
            bool changes = _settingsCopy.HasChanges();

            leavePopup.Setup(changes, (success) =>
          {
              if (!success)
              {
                  CloseOpenDropdowns();
                  ApplyChanges();
                  return;
              }

              Restore();
          }, UITimes.FAST_START);
        }

        /// <summary>
        /// With no changes the menu closes at once. Otherwise a false popup result applies without
        /// closing, and a true result calls CloseSettings.
        /// </summary>
        public void TryQuit()
        {
            bool changes = _settingsCopy.HasChanges();

            if (!changes)
            {
                CloseSettings();
                return;
            }

            leavePopup.Setup(changes, (success) =>
           {
               if (!success)
               {
                   CloseOpenDropdowns();
                   ApplyChanges();
                   return;
               }

               CloseSettings();
           });
        }

        /// <summary>
        /// Dropdowns are closed before Message_ExitMenu is sent up through GameMaster.
        /// </summary>
        public void CloseSettings()
        {
            CloseOpenDropdowns();
            GameMaster.MessageUp(new Message() { messageType = typeof(Message_ExitMenu) });
        }
        
        public void CloseOpenDropdowns()
        {
            _settings.ForEach(x =>
            {
                foreach (var y in x.settings)
                {
                    if (y is DropdownSettingEntryVE a)
                        a.Close();
                }
            });
        }


        /// <summary>
        /// A fresh snapshot is reset, every row runs Init again, and the result is applied and
        /// saved.
        /// </summary>
        public void Restore()
        {
            DiscardChanges();
            _settingsCopy.ResetMemento();
            _settings.ForEach(x =>
            {
                foreach (var y in x.settings)
                {
                    y.Init();
                }
            });
            ApplyChanges();
        }

        public void ApplyChanges()
        {
            // The snapshot is taken first, so ApplySettings works on a clone of the settings as
            // they are now. Displays are refreshed before that.
            DiscardChanges();
            ScreenSettings.RefreshDisplays();
            _settingsCopy.ApplySettings();

            _settings.ForEach(x =>
            {
                foreach (var y in x.settings)
                {
                    // Each row caches its current value after the apply, and the settings are then
                    // written to file.
                    y.WriteValueToCachedMemory();
                }
            });

            GameSettings.SaveSettingsToFile();
        }

        /// <summary>
        /// Passes the given settings to every module, which forwards them to its settingsBase with
        /// enabled set to true; SetSettingsDisabled does the same with false.
        /// </summary>
        public void SetSettingsEnabled(ISetting[] obj)
        {
            _settings.ForEach(x => x.SetSettingsEnabled(obj, true));
        }

        public void SetSettingsDisabled(ISetting[] obj)
        {
            _settings.ForEach(x => x.SetSettingsEnabled(obj, false));
        }

        public void OnEnterUI()
        {
            _doc.rootVisualElement.Q<VisualElement>(null, "settings-dynamic-layout-container").AddToClassList("first-show");
        }

        public void OnLeaveUI()
        {

        }

        /// <summary>
        /// Input callbacks move the tab ribbon; the callback context is not read.
        /// </summary>
        public void OnNext(InputAction.CallbackContext a)
        {
            _tabs.Next();
        }

        public void OnPrev(InputAction.CallbackContext a)
        {
            _tabs.Prev();
        }
    }
}
