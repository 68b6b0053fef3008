/*
 * Ties the matchmaking terminal to its screen and to Photon room callbacks. OnEnable builds the
 * join panel once, initialises the tab ribbon and starts StartUI. StartUI initialises room
 * settings, waits 0.25 s, then registers for tab changes and MatchMaker's in-room callbacks and
 * checks whether the terminal is powered. Per-frame updates, panel activation and room events are
 * forwarded to the room settings, join panel and tabs. OnDisable stops a pending StartUI and
 * removes those registrations, and OnDestroy removes the panel activation handler added in Awake.
 */
using System;
using System.Collections;
using Client.Player;
using DG.Tweening;
using Gameplay;
using Gameplay.Terminals;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Items;
using Opsive.UltimateCharacterController.Objects.ItemAssist;
using Opsive.UltimateCharacterController.Utility;
using Photon.Pun;
using Photon.Realtime;
using UI.Core;
using UI.Core.Audio;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.UIElements;
using Object = UnityEngine.Object;
namespace UI.Matchmaking
{
    [RequireComponent(typeof(UIAudioProvider))]
    public partial class MatchmakingTerminal : MonoBehaviour, IInRoomCallbacks, NavigatableUI
    {
        public UIDocument document;
        public UIAudioProvider AudioProvider;
        public VisualTreeAsset entryPrefab;
        public VisualTreeAsset blockedPlayerPrefab;
        public MatchmakingRoomSetup roomSettings;
        public TerminalScreen terminal;
        public TabsRibbon tabs;
        public MatchMakingJoinPanel matchMakingJoinPanel;
        public Coroutine m_initCoroutine;
        public void Awake()
        {
            InitInputManager(Object.FindObjectOfType<InputManager>());
            // OnDestroy removes this handler.
            terminal.OnPanelActivationChanged += PanelActiveChange;
        }
        public void OnEnable()
        {
            blockedPlayerPrefab = Client.Game.Instance.Visuals.BlockedPlayerPrefab;
            // Built only on the first enable; later enables reuse it and call Init again.
            matchMakingJoinPanel ??= new MatchMakingJoinPanel(document.rootVisualElement) { entryPrefab = entryPrefab, BlockedPlayersWindow = new MatchmakingBlockedPlayersWindow(document.rootVisualElement) { _entryPrefab = blockedPlayerPrefab } };
            matchMakingJoinPanel.Init();
            tabs ??= document.rootVisualElement.Q<TabsRibbon>();
            tabs.Init();
            m_initCoroutine = StartCoroutine(StartUI());
        }
        public void OnDisable()
        {
            if (m_initCoroutine != null)
            {
                // Stops a StartUI still waiting, so its registrations aren't made after the
                // component is disabled.
                StopCoroutine(m_initCoroutine);
            }

            MatchMaker.EventTerminalDied();
            // Removal with a new delegate works because delegates compare equal by target and
            // method.
            terminal.RegisterForTabChanged = (System.Action<int>)Delegate.Remove(terminal.RegisterForTabChanged, new System.Action<int>(OnTabChanged));
            MatchMaker.InRoomCallbackTargets.Remove(this);
        }
        public void UpdateAvailable()
        {
            DisplayData displayData = GetComponentInParent<SignTerminal>().Preset.Modes[Gameplay.Terminals.TerminalScreen.EMode.Destructible];
            // With no local player for PlayerRoomId, the Destructible mode display is powered off
            // and this component disabled, which runs OnDisable and undoes StartUI's
            // registrations.
            if (MatchMaker.FindLocalPlayer(PlayerRoomId) == null)
            {
                displayData.PowerState = EPowerState.Off;
                terminal.UpdateDisplay();
                enabled = false;
                return;
            }

            displayData.PowerState = EPowerState.On;
            terminal.UpdateDisplay();
        }
        public IEnumerator StartUI()
        {
            roomSettings.Init(terminal);
            yield return new WaitForSeconds(0.25f);
            // These registrations wait for the 0.25 s delay, so tab changes and room callbacks
            // before then aren't received.
            terminal.RegisterForTabChanged = (System.Action<int>)Delegate.Combine(terminal.RegisterForTabChanged, new System.Action<int>(OnTabChanged));
            MatchMaker.InRoomCallbackTargets.Add(this);
            UpdateAvailable();
        }
        public void OnTabChanged(int tab)
        {
            if (tab != 0)
            {
                // OnLeaveUI removes listeners only if tabs.CurrentTabIndex is still 0 when this
                // runs.
                OnLeaveUI();
            }
        }
        public void Update()
        {
            roomSettings.OnUpdate();
            matchMakingJoinPanel.OnUpdate();
            tabs.OnUpdate();
        }
        public void OwnershipChanged(bool isOwner)
        {
            UpdateAvailable();
            if (!isOwner)
            {
                // Losing ownership also tells room settings, join panel and tabs they are
                // inactive.
                PanelActiveChange(false);
            }
        }
        public void PanelActiveChange(bool isActive)
        {
            roomSettings.OnActiveChanged(isActive);
            matchMakingJoinPanel.OnActiveChanged(isActive);
            tabs.OnActiveChanged(isActive);
        }
        public void OnPlayerEnteredRoom(Player newPlayer)
        {
            roomSettings.OnPlayerEnteredRoom(newPlayer);
        }
        public void OnPlayerLeftRoom(Player otherPlayer)
        {
            roomSettings.OnPlayerLeftRoom(otherPlayer);
        }
        public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
            roomSettings.OnRoomPropertiesChanged(propertiesThatChanged);
        }
        /// <summary>
        /// Empty: IInRoomCallbacks requires these members, and this terminal does nothing with
        /// them.
        /// </summary>
        public void OnPlayerPropertiesUpdate(Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
        {
        }
        public void OnMasterClientSwitched(Player newMasterClient)
        {
        }
        public void OnDestroy()
        {
            terminal.OnPanelActivationChanged -= PanelActiveChange;
            if (MatchMaker.InRoomCallbackTargets != null)
            {
                MatchMaker.InRoomCallbackTargets.Remove(this);
            }
        }
        public void OnEnterUI()
        {
            // Entering and leaving both act only on tab 0 and must add and remove the same four
            // listeners.
            if (tabs.CurrentTabIndex == 0)
            {
                UIInput.DoubleClickTime = 0.1f;
                UIInput.ClickedButtonOne.AddListener(ClickedPrimaryButton);
                UIInput.ClickedButtonTwo.AddListener(CloseUI);
                UIInput.MoveWheelScroll.AddListener(ChangeSelectedServer);
            }
        }
        public void OnLeaveUI()
        {
            if (tabs.CurrentTabIndex == 0)
            {
                UIInput.DoubleClickTime = 0f;
                UIInput.MoveWheelScroll.RemoveListener(ChangeSelectedServer);
                UIInput.ClickedButtonOne.RemoveListener(ClickedPrimaryButton);
                UIInput.ClickedButtonTwo.RemoveListener(CloseUI);
            }
        }
        public void OnNext(InputAction.CallbackContext a)
        {
            // Next and Prev reach the join panel only on tab 2.
            if (tabs.CurrentTabIndex == 2)
            {
                matchMakingJoinPanel.OnNext(a);
            }
        }
        public void OnPrev(InputAction.CallbackContext a)
        {
            if (tabs.CurrentTabIndex == 2)
            {
                matchMakingJoinPanel.OnPrev(a);
            }
        }
    }
}
