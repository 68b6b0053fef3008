/*
 * Runs the local player's use of a terminal. A click toggles it: opening publishes occupied true,
 * raises OnTerminalToggle and moves the world UI panel under the hull UI parent, and closing
 * reverses each step. Power changes are passed to the module, shown on the offline image and
 * event, and end the session when power goes off. Opening an escape pod terminal also switches the
 * chair role, and the eject terminal starts a transition and sets the AsyncTasks close flags.
 * Subscriptions made in Start are stored in listeners, so the base OnDestroy removes them.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using SYSALIN.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using SYSALIN.Client.Ship.Hull;
using Cinemachine;
using Client.Player.Interactions;
using System;
using SYSALIN.Game;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    public class TerminalModuleMediator : AbstractModuleMediator<TerminalModule>
    {
        public CinemachineVirtualCamera LockedOnCamera => lockedOnCamera;
        public InteractionInfo OnTerminalInUseInteractionInfo => onTerminalInUseInteractionInfo;

        [SerializeField] public ClickerInteractable clicker;
        [SerializeField] public InteractionInfo offInteractionInfo;
        [SerializeField] public InteractionInfo onInteractionInfo;
        [SerializeField] public InteractionInfo onTerminalInUseInteractionInfo;
        [SerializeField] public CinemachineVirtualCamera lockedOnCamera;

        public event Action<bool> OnTerminalToggle;

        /// <summary>
        /// Where the UI panel returns to when the terminal closes.
        /// </summary>
        public Transform defaultUiPanelParent;
        public Vector3 defaultUiPanelLocalPosition;

        [Header("Power state")]
        [SerializeField] public GameObject offlineImage;
        [SerializeField] public UnityEvent<bool> onTerminalPowerChanged;

        [SerializeField] public Transform worldUiPanel;

        /// <summary>
        /// True while the local player works at this terminal.
        /// </summary>
        public bool IsTerminalOpen { get; private set; }

        public override void Start()
        {
            base.Start();
            if (powerSwitch != null)
            {
                powerSwitch.powerUpdated += OnPowerStateChange;
                // The removal is recorded so the base OnDestroy undoes it.
                listeners.Add(() => powerSwitch.powerUpdated -= OnPowerStateChange);
            }

            if (clicker != null)
            {
                clicker.OnClicked += OnClickedTerminal;
                listeners.Add(() => clicker.OnClicked -= OnClickedTerminal);
            }

            if (offlineImage != null)
                offlineImage.SetActive(Module == null || !Module.IsOn);
        }

        /// <summary>
        /// A click on a powered terminal opens its UI; a click on the open terminal leaves it.
        /// </summary>
        public void OnClickedTerminal()
        {
            if (IsTerminalOpen)
            {
                OnEndInteraction();
            }
            else if (Module != null && Module.IsOn)
            {
                OpenTerminalUi();
            }
        }

        public void OnEndInteraction()
        {
            // The guard keeps power loss or repeated calls from publishing a second false.
            if (!IsTerminalOpen)
                return;

            IsTerminalOpen = false;
            ParentWorldUiPanel(false);
            OnTerminalToggle?.Invoke(false);
            MessageHub.GlobalInstance.Publish(false, StationEvents.SetTerminalOccupiedEvent);
        }

        public void OnPowerStateChange(bool isOn)
        {
            Module?.SetPowerState(isOn);
            if (offlineImage != null)
                offlineImage.SetActive(!isOn);
            onTerminalPowerChanged?.Invoke(isOn);
            // Losing power ends the player's session at the terminal.
            if (!isOn)
                OnEndInteraction();
        }

        public void OpenTerminalUi()
        {
            IsTerminalOpen = true;
            OnTerminalToggle?.Invoke(true);
            MessageHub.GlobalInstance.Publish(true, StationEvents.SetTerminalOccupiedEvent);
            ParentWorldUiPanel(true);

            //Disable EscapePod stuff
            var worldSpace = HullManager.Instance.WorldSpace;
            // Looks the descriptor up by the module's network id, so Module must be non-null when
            // this is called directly.
            var descriptor = worldSpace.SpaceObjectCollection.Get<SYSALIN.Objects.Descriptors.TerminalDescriptor>(Module.NetworkId);

            if (descriptor != null)
            {
                if (descriptor.ShipType == SYSALIN.Ship.Lib.ShipType.EscapePod)
                {
                    // Any escape pod terminal marks the chair role as working.
                    WaitToPlayManager.Instance.chairRole.Chair_OnWorkingTerminal();

                    //Only the eject terminal closes the game, as its only used for pod escape
                    if (descriptor.ShipTerminalType == SYSALIN.Ship.Lib.ShipTerminalType.EscapePod)
                    {
                        GlobalTransitionController.Instance.StartTransitionIn();

                        AsyncTasks.SlowMode = true;
                        AsyncTasks.CloseGame= true;
                    }
                }
            }
        }

        public void ParentWorldUiPanel(bool enable)
        {
            if (!worldUiPanel)
                return;

            // Enabling puts the panel under the hull UI parent at local zero; disabling returns it
            // to the default parent and position.
            worldUiPanel.parent = enable ? HullManager.Instance.UiParent : defaultUiPanelParent;
            worldUiPanel.localPosition = enable ? Vector3.zero : defaultUiPanelLocalPosition;

            // After the panel goes back to its default spot, the coroutine moves it under the hull
            // UI parent again at the end of the frame.
            if (!enable)
            {
                //Reorganize after an update, so it looks less stupid
                StartCoroutine(DelayedParentWorldUiPanel());
            }
        }

        public System.Collections.IEnumerator DelayedParentWorldUiPanel()
        {
            // Setting Transform.parent keeps the world position, so the panel stays where its
            // default parent placed it.
            yield return new WaitForEndOfFrame();
            worldUiPanel.parent = HullManager.Instance.UiParent;
        }
    }
}
