using System.Collections;
using Client.Player.Interactions;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.UI;
using SYSALIN.Client.Utils;
using SYSALIN.Network;
using SYSALIN.Space;
using UI.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    /// <summary>
    /// Shows the reticle for the current interaction and tracks keybind action progress.
    /// </summary>
    public class ReticleDisplayHUD : HUDElement
    {
        public InteractionInfo defaultReticle;
        public InteractionInfo defaultSeatedInteractionInfo;
        public AutoUnsubscribeCollection _listeners = new();

        public VisualElement reticle;
        public KeyBindVE keybind;

        //Last ReticleInfo for ReticleUpdateProgress Method
        public InteractionInfo _lastInteractionInfo;

        //This variable will keep the reticle on screen, for a while,
        //to allow for a sucessful interaction event. Event only fires when action is released
        public bool _keepDisplayed = false;

        //storing most recent progress update for uneven updates
        public float _lastDirectProgress;

        //Interaction mode; this is used so if the controller changes, it will adjust
        public InteractionMode _currentInteractionMode;

        [SerializeField] [EnumFlags] public InteractionMode disabledModes;
        [SerializeField] [EnumFlags] public InteractionMode keybindDisabledModes;

        public IEnumerator Start()
        {
            container = GetComponent<UIDocument>().rootVisualElement;

            //Listen for mode changes
            _listeners.Add(SYSALIN.Client.ClientManager.SClientEvent.Subscribe(ModeChanged));
            // Waits because the controller may not exist yet when this HUD starts; the mode
            // listener is added before the wait so no change is missed.
            yield return new WaitUntil(() => LocalPlayerHUDController.Instance);

            //Grab default reticle
            defaultReticle = LocalPlayerHUDController.Instance.localPlayerInteractions.GetReticleInfo();
            _lastInteractionInfo = defaultReticle;

            //Grab seat one detail
            defaultSeatedInteractionInfo = LocalPlayerHUDController.Instance.localPlayerInteractions.defaultSeatedInteractions[0];
        }

        public void ModeChanged(InteractionMode mode)
        {
            var info = LocalPlayerHUDController.Instance.localPlayerInteractions.GetReticleInfo();
            // Clearing first removes the previous reticle so at most one stays in the container.
            ClearReticle();
            UpdateReticle(info);
        }

        public void ClearReticle()
        {
            if(reticle != null)
                reticle.RemoveFromHierarchy();

            if (_lastInteractionInfo != null)
            {
                var noBorder = this.Q(ContextReticleVE.GLOW);
                if (noBorder != null)
                    noBorder.RemoveFromClassList("NoBorder");
            }
        }

        public void UpdateReticle(InteractionInfo info)
        {
            ClearReticle();

            // Modes outside disabledModes get the NoBorder class on the glow; disabled modes have
            // it removed.
            if (!disabledModes.HasFlag(info.interactionMode))
            {
                var glow = this.Q(ContextReticleVE.GLOW);
                if (glow != null && !glow.ClassListContains("NoBorder"))
                    glow.AddToClassList("NoBorder");
            }
            else
            {
                var glow = this.Q(ContextReticleVE.GLOW);
                if (glow != null && glow.ClassListContains("NoBorder"))
                    glow.RemoveFromClassList("NoBorder");
            }

            //Check if should display reticle
            //Get and add reticle 
            var vis = info.GetReticleClone();

            _currentInteractionMode = info.interactionMode;

            reticle = vis;
            if (reticle != null)
            {
                var container = this.Q<VisualElement>("ReticleContainer");
                if (container != null)
                {
                    SetDisplay(container, true);
                    container.Add(reticle);

                    var spinner = container.Q<VisualElement>("Progress");
                    if (spinner != null)
                    {
                        spinner.style.display = info.showProgress ? DisplayStyle.Flex : DisplayStyle.None;
                        spinner.style.width = new Length(100, LengthUnit.Percent);
                        spinner.style.width = new Length(100, LengthUnit.Percent);
                        spinner.BringToFront();
                    }

                    keybind = container.Q<KeyBindVE>();
                    if (keybind != null)
                    {
                        // Binds the hint to the click action whatever the info's own keybind is.
                        if(keybind.BindingPath != null)
                            keybind.BindingPath.action = CGInput.Click;

                        SetDisplay(this.Q<VisualElement>("KeyBindsHolder"), !keybindDisabledModes.HasFlag(info.interactionMode));
                    }
                }
            }

            //Set lastInfo to current info
            _lastInteractionInfo = info;
        }

        public void KeybindActionProgressSet(float progress, bool display)
        {
            this.Q<VisualElement>("Horizontal Rule")?.SetDisplay(display);
            this.Q<VisualElement>("ProgressText")?.SetDisplay(display);
            var pText = this.Q<Label>("ProgressText");
            if (pText != null)
            {
                // Progress is cut down to a whole number, for example 42.9 shows as "42%
                // Complete".
                pText.text = $"{(int) progress}% Complete";
                pText.BringToFront();
            }
        }

        //Keybind action started
        public void KeybindActionStarted(InputAction a, bool keepDisplayed)
        {
            if (defaultReticle == null) return;
            // Outside cursor mode, or while a display is already kept, only the keep flag is
            // updated and no progress is shown.
            if (_keepDisplayed || defaultReticle.interactionMode != InteractionMode.Cursor)
            {
                _keepDisplayed = keepDisplayed;
                return;
            }
            //Check keybind is for current interaction, set progress to 0 if is
            KeybindActionProgressSet(0f, _lastInteractionInfo._keybind.action.Equals(a));
        }

        //Keybind action started
        public void KeybindActionStarted(InputAction a, float customDuration, bool keepDisplayed)
        {
            // The custom duration and the caller's keepDisplayed are ignored here; keepDisplayed
            // is always passed as true.
            KeybindActionStarted(a, true);
        }

        //Keybind action completed
        public void KeybindActionEnded(InputAction a)
        {
            //Check keybind is for current interaction, set progress to 0 if is
            if (_lastInteractionInfo._keybind.action.Equals(a))
            {
                KeybindActionProgressSet(0f, false);
            }
        }

        public void KeybindActionCancelled(InputAction a)
        {
            //Reset Progress
            KeybindActionProgressSet(0f, false);
        }

        //If added to the scene for whatever reason, if will not be destroyed.
        //Clear any ongoing actions
        public void OnDestroy()
        {
            ClearReticle();
        }
    }
}
