/*
 * Shows the hub's flow state: the selected ship and quest names, the quest start countdown and
 * world markers for hub-flow targets. Start subscribes to the ship and quest managers, each only
 * when its reference is set. OnDestroy removes those handlers and every marker this display added.
 * As an IInRoomCallbacks implementation, it acts only on room property changes that include the
 * player list, which it passes to UpdatePrivacyLabel.
 */
using System.Collections;
using System.Collections.Generic;
using Client.Player.Interactions;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Network;
using Gameplay.Hub;
using Gameplay.Quests;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using UI.ObjectMarker;
using UnityEngine;
using UnityEngine.UIElements;
using static Client.Player.Interactions.ContextInfo;

public class HUBFlowDisplay : MonoBehaviour, IInRoomCallbacks
{
	/// <summary>
	/// Either manager may be left unset; every subscribe and unsubscribe checks for null.
	/// </summary>
	public HubQuestManager questManager;
	public HubShipManager shipManager;
	
	[SerializeField]
	public UILocalizationProvider localizationProvider;
	public UIDocument Doc;

	public VisualElement hubflowPanel;
	public VisualElement questInitialization;
	public VisualElement privacyDisplay;

	public Label selectedQuestLabel;
	public Label selectedShipLabel;
	public Label questStartTimerLabel;

	/// <summary>
	/// Holds one marker per target; registering a target again replaces its stored data.
	/// </summary>
	public Dictionary<EHubFlowMarkerTarget, ObjectMarkerData> HubFlowMarkers = new();

	public bool showMarkers = true;
	public bool hasPassedTrigger = false;
	/// <summary>
	/// Last count sent by the quest manager's starting-zone event.
	/// </summary>
	public int playersInStartingZone;

    /// <summary>
    /// USS class names for sliding the panel off screen, hiding it and taking it out of layout.
    /// </summary>
    public const string HUBFLOW_OUTOFSCREEN_POSITION_NAME = "hubflow-slide-position__outofscreen";
	public const string HUBFLOW_VISIBILITY_HIDDEN = "hubflow-visibility__hidden";
	public const string HUBFLOW_DISPLAY_NONE = "hubflow-display__none";

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public IEnumerator Start()
	{
		if (shipManager != null)
			shipManager.ShipSelectionChanged += ShipSelected;
		if (questManager != null)
		{
			questManager.OnNewQuestSelected += QuestSelected;
			questManager.OnPlayersInStartingZoneUpdated += PlayersInStartingZoneUpdated;
			questManager.OnQuestStartTimerUpdated += QuestStartTimerUpdated;
		}
		yield return null;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void OnDestroy()
	{
		// Mirrors the subscriptions of Start with the same null checks.
		if (shipManager != null)
			shipManager.ShipSelectionChanged -= ShipSelected;
		if (questManager != null)
		{
			questManager.OnNewQuestSelected -= QuestSelected;
			questManager.OnPlayersInStartingZoneUpdated -= PlayersInStartingZoneUpdated;
			questManager.OnQuestStartTimerUpdated -= QuestStartTimerUpdated;
		}
		// Each marker was added to the global ObjectMarkersController, so each one is removed from
		// it here.
		foreach(var kvp in HubFlowMarkers)
		{
			ObjectMarkersController.RemoveMarker(kvp.Value);
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void OnHubFlowTargetRegistered(EHubFlowMarkerTarget target, Transform markerTarget, ContextInfo info)
	{
		// New markers start hidden, out of range and at distance 0, using the "default" marker
		// path and this display's document.
		ObjectMarkerData data = new()
		{
			Distance = new EventVariable<float>(0), 
			DistanceVisibility = false, 
			Doc = Doc, 
			IsInRange = false, 
			MarkerPath = "default", 
			MarkerTarget = markerTarget, 
			Visibility = false,
			ContextInfo = info,
		};
		
		// The check avoids the exception Dictionary.Add throws on a duplicate key.
		if (HubFlowMarkers.ContainsKey(target))
			HubFlowMarkers[target] = data;
		else
			HubFlowMarkers.Add(target, data);
		
		// Each call adds the marker to the controller with DisplayAt.Always.
		ObjectMarkersController.AddMarker(data, ObjectMarkersController.DisplayAt.Always);
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void SetInitial()
	{
		EnableUI(true);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void ShipSelected(ShipLoadoutDataDef shipLoadout)
	{
		// If the label or the loadout is null, the label keeps its text; otherwise the loadout
		// asset's object name is shown.
		if (selectedShipLabel != null && shipLoadout != null)
			selectedShipLabel.text = shipLoadout.name;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void QuestSelected(QuestAssetRef quest, HubQuestManager.SessionStartType startType, int seed)
	{
		// The asset behind the reference is resolved, and its internal display name is shown.
		if (selectedQuestLabel != null && quest != null)
			selectedQuestLabel.text = quest.Get().DisplayNameInternal;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void PlayersInStartingZoneUpdated(int numberOfPlayers)
	{
		playersInStartingZone = numberOfPlayers;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void QuestStartTimerUpdated(int secondsLeft)
	{
		// Seconds are shown as a plain number; for example, 12 becomes "12".
		if (questStartTimerLabel != null)
			questStartTimerLabel.text = secondsLeft.ToString();
	}

	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void LocalPlayerInteractionStateChanged(InteractionMode interactionMode)
	{
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void EnableUI(bool enable)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void HideUI()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void ShowUI()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateMarkerVisibility()
	{
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void OnTriggerEnter(Collider other)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void LocalPlayerWalkedIntoHUB()
	{
	}

	public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
	{
	}

	public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
	{
	}

	public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
	{
		// Photon passes only the changed keys, so updates without the player list key are ignored.
		if (!propertiesThatChanged.ContainsKey(PhotonManager.PLAYER_LIST_ROOM_HASH_KEY)) 
			return;
		
		UpdatePrivacyLabel();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdatePrivacyLabel()
	{
	}

	public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
	{
	}

	public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
	{
	}
}
