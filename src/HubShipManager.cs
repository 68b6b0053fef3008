/*
 * Tracks the hub's selected ship and shares that choice with every client. UpdateShipSelection
 * checks the stored GUID against the ships the player owns and either keeps it or falls back to
 * the first owned ship, then SelectShip broadcasts NotifyShipSelected to all clients.
 * NotifyShipSelected looks the GUID up in ShipDataTable, stores the definition, raises
 * ShipSelectionChanged and pushes the ship's VFX and handling data to the local player. Start and
 * each newly unlocked ship both go through this path, so the selection is refreshed whenever the
 * owned list can change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

/// <summary>
/// This class keeps track of the selected ship.
/// </summary>
public class HubShipManager : MonoBehaviourPun
{
    public static HubShipManager instance = null;
    public static HubShipManager Instance
    {
        get => instance;
        set => instance = value;
    }


    public System.Action OnShipListUpdated = null;

    private System.Action<ShipLoadoutDataDef> shipSelectionChanged = null;
    /// <summary>
    /// Custom accessors let outside code subscribe and unsubscribe while only this class raises the
    /// event.
    /// </summary>
    public event System.Action<ShipLoadoutDataDef> ShipSelectionChanged
    {
        add => shipSelectionChanged += value;
        remove => shipSelectionChanged -= value;
    }

    [NonSerialized]
    public GUIDUnion SelectedShipGuid;

	public ShipLoadoutDataDef _currentShipSelected;
    public ShipLoadoutDataDef CurrentShipSelected => _currentShipSelected;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        // The last HubShipManager to wake becomes the shared Instance.
        Instance = (this);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        // Listeners learn that the list is ready before a ship is chosen.
        OnShipListUpdated?.Invoke();

        UpdateShipSelection();

        //Force player to update their ship on join
        LocalPlayer localPlayer = PreGameplayRequirements.LocalPlayer;
        // Without a local player yet, only the plain reselection above runs.
        if(localPlayer != null)
            UpdateShipSelectionWithPlayer(localPlayer);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        PlayerShipManager.AvailableNewShipUnlocked += InvokeShipListUpdated;
        // Subscribed in this order, a new unlock refreshes the list before the selection is
        // checked again.
        PlayerShipManager.AvailableNewShipUnlocked += UpdateShipSelection;
        
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        PlayerShipManager.AvailableNewShipUnlocked -= InvokeShipListUpdated;
        PlayerShipManager.AvailableNewShipUnlocked -= UpdateShipSelection;
    }

    private void InvokeShipListUpdated()
    {
        OnShipListUpdated?.Invoke();
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]
    public List<ShipLoadoutDataRef> ChallengeRunAvailableShips()
    {
        List<ShipLoadoutDataRef> availableShips = PlayerShipManager.Instance.PlayerOwnedShips();

        return availableShips;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void SelectShip(int[] guid)
    {
        // RpcTarget.All includes the sender, so the caller's own client also runs
        // NotifyShipSelected.
        photonView.RPC("NotifyShipSelected", RpcTarget.All, guid);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void NotifyShipSelected(int[] guid)
    {
        ShipLoadoutDataDef[] allUnlocksSO = ShipDataTable.Instance.Ships;

		// FirstOrDefault returns null when no ship in the table has this GUID, and the assert
		// below then reports it.
		ShipLoadoutDataDef sO = allUnlocksSO.FirstOrDefault(o => o.guid == GUIDUnion.FromArray(guid));
        _currentShipSelected = sO;
        SelectedShipGuid = GUIDUnion.FromArray(guid);

        UnityEngine.Assertions.Assert.IsNotNull(_currentShipSelected);
        shipSelectionChanged?.Invoke(_currentShipSelected);

        //Sync VFX and Handling 

        if (LocalPlayer.Exists)
        {
            LocalPlayer.VFXControllerForShipSelected.NotifyOfShipChange(_currentShipSelected);
            // Only the local player's handling is updated here; each client runs this for its own
            // player.
            LocalPlayer.ShipHandlingSyncController.Handling.ShipSelDef = _currentShipSelected.VelocityDampeningDef;
            LocalPlayer.ShipHandlingSyncController.Handling.OffsetForMass = _currentShipSelected.CurrentOffsetForMass;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateShipSelection()
    {
        // With no owned ships, the current selection is left as it is.
        if (PlayerShipManager.Instance.PlayerOwnedShips().Count > 0)
        {
            var allUnlocksSO = ShipDataTable.Instance.Ships;
			// sO is null when the stored GUID matches no ship; the ownership test below is then
			// false for every ship, so the else branch picks one.
			var sO = allUnlocksSO.FirstOrDefault(o => o.guid == SelectedShipGuid);

            //Make sure player has correct ship selected
			if (PlayerShipManager.Instance.PlayerOwnedShips().Exists(r => sO != null && r.guid == sO.guid))
            {
                //Refresh the selected ship
                SelectShip(SelectedShipGuid.GetAsArray());
            }
            else
            {
                var availableShips = PlayerShipManager.Instance.PlayerOwnedShips();
                // Count is above zero here, so index 0 exists.
                SelectedShipGuid = (availableShips[0].guid);
                SelectShip(SelectedShipGuid.GetAsArray());
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateShipSelectionWithPlayer(Player player)
    {
        // Order matters: owned ships are loaded from the player's customization and the starter
        // ships are unlocked before the selection is checked against them.
        PlayerShipManager.Instance.LoadShipManager(player.ShipCustomizationWrapper);

        PlayerShipManager.Instance.UnlockStarterShips();

        UpdateShipSelection();
    }
}
