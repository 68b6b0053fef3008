/*
 * Shows the list of voice chat speakers. The reasons for showing the panel are kept as bit flags,
 * and the panel is visible whenever any bit is set. Local game state changes decide whether the
 * controller listens: InGame hides the panel and unsubscribes, and other states subscribe to
 * interaction-mode and menu events and, when Photon is connected, to room callbacks. VoipID player
 * properties and block list changes add or remove speaker entries. Each entry is keyed by Photon
 * Player, and the mask on the existing labels is updated whenever an entry changes.
 */
using SYSALIN.Network;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.GameLoopStateMachine;
using Photon.Pun;
using Photon.Realtime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UIElements;

public class VoipPanelController : MonoBehaviour, IInRoomCallbacks
{
    public VisualTreeAsset SpeakingPlayerTemplate;

    public VisualElement _voipPanel;
    /// <summary>
    /// One instantiated speaker entry per Player on the panel.
    /// </summary>
    public Dictionary<Player, VisualElement> _speakerLabels;
    /// <summary>
    /// VoipIDs received through player properties, keyed by Player.
    /// </summary>
    public Dictionary<Player, string> _playerVoipIDs;

    public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
    /// <summary>
    /// Keeps Subscribe from registering the interaction handlers twice.
    /// </summary>
    public bool _subscribed = false;


    [Flags]
    public enum VoipPanelShowStates
    {
        /// <summary>
        /// Hide is zero, meaning no bit is set. The flags start at 1 &lt;&lt; 1, so their values
        /// are 2, 4 and 8.
        /// </summary>
        Hide = 0,
        MainHUDDisabled = 1 << 1,
        MenuEnabled = 1 << 2,
        TerminalScreenEnabled = 1 << 3,
    }

    public VoipPanelShowStates _voipPanelShowStates = VoipPanelShowStates.Hide;

    /// <summary>
    /// _shown tracks if the panel should be shown before checking fade states
    /// </summary>
    public bool _shown = false;

    public void Start()
    {
        _playerVoipIDs = new Dictionary<Player, string>();
        _speakerLabels = new Dictionary<Player, VisualElement>();

        // setup UI references
        _voipPanel = GetComponent<UIDocument>().rootVisualElement.Q("VoipPanel");

        BlockList.Instance.OnPlayerBlocked += PlayerBlockStateChanged;
        BlockList.Instance.OnPlayerUnblocked += PlayerBlockStateChanged;

        // The panel starts hidden.
        _voipPanel.SetState(HideState.TO_INVISIBLE);

        SYSALIN.GameLoopStateMachine.LocalGameState.Instance.OnLocalGameStateChanged += OnLocalGameStateChanged;
        // Starts unsubscribed. Listening begins only with the next local game state change.
        Unsubscribe();
    }


    public void OnLocalGameStateChanged(IState oldState, IState newState)
    {
        // oldState can be null on the first change, but newState is always dereferenced.
        if (oldState != null)
            Debug.Log($"{this}: Old Local GameState: {oldState.StateName}, New Local GameState: {newState.StateName}");

        // appropriate showstates go here
        switch (newState.StateName)
        {
            case "InGame":

                // Clears every show reason and stops listening until the state leaves InGame.
                _voipPanelShowStates = VoipPanelShowStates.Hide;

                _voipPanel.SetState(HideState.TO_INVISIBLE);
                Unsubscribe();
                break;

            case "InLobby":

                // Sets the flags without showing the panel. The visible state follows at the next
                // OnConditionUpdated.
                _voipPanelShowStates = VoipPanelShowStates.MainHUDDisabled;

                Subscribe();
                break;

            default:
                // push down defcon levels once
                if (oldState != null && oldState.StateName != "PreGame")
                {
                    _voipPanelShowStates = VoipPanelShowStates.MainHUDDisabled;
                }
                Subscribe();
                break;
        }
    }

    /// <summary>
    /// The VoipPanelController doesn't subscribe to events until its needed
    /// </summary>
    public void Subscribe()
    {
        if (!_subscribed)
        {
            _listeners.Subscribe(() => SYSALIN.Client.Player.Interactions.InteractionManager.OnInteractionModeChanged, OnInteractionModeChanged);
            _listeners.Subscribe(() => SYSALIN.Client.Player.Interactions.InteractionManager.OnMenuVisibilityChanged, OnMenuVisibilityChanged);
            _subscribed = true;
        }
        
        // The Photon callback target and the prompt are applied on every call while connected,
        // even when _subscribed was already true.
        if(SYSALIN.GameLoopStateMachine.LocalGameState.IsPhotonConnected)
        {
            PhotonNetwork.AddCallbackTarget(this);
            SYSALIN.Client.Player.Interactions.InteractionManager.SingleInstance.TriggerPrompt(SYSALIN.Client.Player.Interactions.VoipPromptNames.VoicePlayerListToggle);
        }
    }

    public void Unsubscribe()
    {
        // Hides the panel without clearing the flags.
        HidePanel();

        if (_subscribed)
        {
            _listeners.UnsubscribeAll();
            _subscribed = false; 
        }

        PhotonNetwork.RemoveCallbackTarget(this);
    }

    public void OnDestroy()
    {
        SYSALIN.GameLoopStateMachine.LocalGameState.Instance.OnLocalGameStateChanged -= OnLocalGameStateChanged;

        BlockList.Instance.OnPlayerBlocked -= PlayerBlockStateChanged;
        BlockList.Instance.OnPlayerUnblocked -= PlayerBlockStateChanged;
        PhotonNetwork.RemoveCallbackTarget(this);

        _listeners.UnsubscribeAll();
    }

    public void Update()
    {
    }

    // Display toggle conditions
    public void OnInteractionModeChanged(InteractionMode interactionMode)
    {
        // The MainHUDDisabled bit is set only while the interaction mode is NoInteraction.
        OnConditionUpdated(VoipPanelShowStates.MainHUDDisabled, interactionMode == InteractionMode.NoInteraction);
    }

    public void OnMenuVisibilityChanged(bool state)
    {
        OnConditionUpdated(VoipPanelShowStates.MenuEnabled, state);

        // add extra check for Terminal Screen
        OnConditionUpdated(VoipPanelShowStates.TerminalScreenEnabled, state && InteractionManager.SingleInstance.InteractionMode == InteractionMode.TerminalScreen);
    }

    /// <summary>
    /// OnConditionUpdated sets the elements displayed bits and syncs with the visual state of the panel
    /// </summary>
    /// <param name="showState"> VoipPanelShowStates flip op</param>
    /// <param name="state">Use false to flip bit off, true to flip bit on</param>
    public void OnConditionUpdated(VoipPanelShowStates showState, bool state)
    {
        Debug.Log($"OnConditionUpdated {showState} {state}");
        if(state)
        {
            // Example: flags 0 with MenuEnabled true become 4 and the panel shows. MenuEnabled
            // false then returns the flags to 0 and hides it.
            _voipPanelShowStates |= showState;
        }
        else
        {
            _voipPanelShowStates &= ~showState;
        }

        // Compared with _shown so that SetState runs only on a change between hidden and shown.
        if (_voipPanelShowStates == VoipPanelShowStates.Hide && _shown)
        {
            _voipPanel.SetState(HideState.TO_INVISIBLE);
            _shown = false;
        }
        else if(_voipPanelShowStates != VoipPanelShowStates.Hide && !_shown)
        {
            ShowPanel();
        }
    }

    public void ShowPanel()
    {
        _voipPanel.SetState(HideState.TO_VISIBLE);
        _shown = true;
    }

    public void HidePanel()
    {
        _voipPanel.SetState(HideState.TO_INVISIBLE);
        _shown = false;
    }

    public void AddPlayerToPanel(Player player)
    {
        VisualElement voipSpeakerEntryTemplate = SpeakingPlayerTemplate.Instantiate();
        
        Label label = voipSpeakerEntryTemplate.Q<Label>("SpeakingPlayerLabel");
        label.text = player.NickName;

        SpeakingPlayerLabel playerLabel = voipSpeakerEntryTemplate.Q<SpeakingPlayerLabel>();

        // The block check is asynchronous. The entry is added only after it completes, and only if
        // the player has not blocked you.
        Task<bool> blockTask = BlockList.HasBlockedYou(player.ActorNumber);

        // The continuation runs on the caller's synchronization context, so the UI is changed on
        // the thread that called this method.
        blockTask.ContinueWith(t =>
        {
            if(blockTask.Result)
            {
                // don't add the player
                return;
            }
            else
            {
                foreach(var visualElement in _speakerLabels)
                {
                    // Existing entries get a mask before the new entry joins.
                    visualElement.Value.Q<SpeakingPlayerLabel>().AddMask();
                }
                Debug.Log("Adding player to HUD " + player.NickName);
                playerLabel.Setup(voipSpeakerEntryTemplate.Q<VisualElement>("SpeakingPlayerIcon"));
                _voipPanel.Q("PlayerList").Add(voipSpeakerEntryTemplate);
                // Dictionary.Add throws if this player already has an entry.
                _speakerLabels.Add(player, voipSpeakerEntryTemplate);
            }
        }, TaskScheduler.FromCurrentSynchronizationContext()); 

    }

    public void RemovePlayerFromPanel(Player player)
    {
        VisualElement elementToRemove;
        // A player with no entry skips the removal, but the masks below are still cleared.
        if(_speakerLabels.TryGetValue(player, out elementToRemove))
        {
            _speakerLabels.Remove(player);

            // Remove the element from the parent
            _voipPanel.Q("PlayerList").Remove(elementToRemove);

            // Cleanup
            elementToRemove.RemoveFromHierarchy();

        }

        // Removes the mask from every remaining entry.
        foreach(var visualElement in _speakerLabels)
        {
            visualElement.Value.Q<SpeakingPlayerLabel>().RemoveMask();
        }
    }

    public void SpeechDetected(Player player, bool isSpeaking)
    {
        VisualElement speaker = null;

        // Speech from a player with no entry is ignored.
        if(_speakerLabels.TryGetValue(player, out speaker))
        {
            speaker.Q<SpeakingPlayerLabel>().IsSpeaking = isSpeaking;
        }
    }

    public void PlayerBlockStateChanged(string playFabID, bool blocked)
    {
        Player player;
        // Does nothing unless the PlayFab ID maps to a Player in the room.
        if(BlockList.FindPlayer(playFabID, out player))
        {
            if(blocked)
            {
                // The masks are added before the removal, and RemovePlayerFromPanel then clears
                // them from the remaining entries.
                foreach (var playerEntry in _speakerLabels)
                {
                    playerEntry.Value.Q<SpeakingPlayerLabel>().AddMask();
                }

                // remove player from list
                RemovePlayerFromPanel(player);
            }
            else
            {
                // we assume if the playerframe is here, the player is in the game and a speaker
                AddPlayerToPanel(player);
            }

            return;
        }
    }


    public void OnPlayerEnteredRoom(Player newPlayer)
    {
    }

    public void OnPlayerLeftRoom(Player otherPlayer)
    {
        
    }

    public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {

    }

    public void OnPlayerPropertiesUpdate(Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
    {
        object voipProp;

        // A tracked player whose properties no longer carry a VoipID is removed from both
        // the voice table and the panel.
        if (_playerVoipIDs.ContainsKey(targetPlayer) && !targetPlayer.CustomProperties.TryGetValue(PlayerProperties.VoipID, out voipProp))
        {
            Debug.LogWarning($"Player {targetPlayer.NickName} was in previous VoipID list but no longer sending ID.");
            _playerVoipIDs.Remove(targetPlayer);

            PlatformSystem.PlatformManager.Instance.Voip.RemovePlayerFromTable(targetPlayer);

            RemovePlayerFromPanel(targetPlayer);
            return;
        }
        else if (!_playerVoipIDs.ContainsKey(targetPlayer) && changedProps.TryGetValue(PlayerProperties.VoipID, out voipProp))
        {
            // The ID is stored first and dropped again if there is no PlayFab ID yet, so a later
            // VoipID update can retry.
            _playerVoipIDs.Add(targetPlayer, (string)voipProp);

            Debug.LogWarning($"Tried to update Player {targetPlayer.NickName} {voipProp}.");

            // Ignore an ID for a player who hasn't sent us their playfabID yet.
            if(String.IsNullOrEmpty(BlockList.GetPlayerPlayFabID(targetPlayer)))
            {
                _playerVoipIDs.Remove(targetPlayer);
                return;
            }

            // Set the ID as we didn't set it on join
            PlatformSystem.PlatformManager.Instance.Voip.SetIDToPlayer((string)voipProp, targetPlayer);

            AddPlayerToPanel(targetPlayer);
        }       
    }


    public void OnMasterClientSwitched(Player newMasterClient)
    {
    }
}
