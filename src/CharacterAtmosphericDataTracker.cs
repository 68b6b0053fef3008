/*
 * Tracks which room of the player's current space platform the character is in, and caches that
 * room's atmosphere. Outside any room it falls back to the platform's own atmosphere. Start
 * resolves the platform from the player's stored id, and resets all cached location data whenever
 * the player changes platform, also passing the new platform to OnUpdateSpacePlatform. UpdateData,
 * called on a schedule by the atmospheric attributes, runs UpdateRoom and then copies the matching
 * AtmosphereValues.
 */
using System;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using Gameplay.Atmosphere;
using Gameplay.SpacePlatforms;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Utility;
using Unity.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class CharacterAtmosphericDataTracker : MonoBehaviour
{
    public RoomPoint CollectionPoint;
    public AtmosphereValues AtmosphereData;
    public Room Room;
    public bool Enabled = true;
    
    /// <summary>
    /// Gates UpdateData: once UpdateRoom sets it false, UpdateData returns early on every later
    /// call until a platform change sets it true again.
    /// </summary>
    [NonSerialized]
    public bool ShouldUpdateRoom = true;

    public bool AtmosphereDataTrackingEnabled = true;

    public RepeatEventScheduler.RepeatEventHandle _attributeCheckHandle;
    public SpacePlatform SpacePlatform;
    public Player _player;

    /// <summary>
    /// The current connected SpacePlatform for the player in relation to environemtnal events such as shaking..
    /// </summary>
    public SpacePlatform ConnectedSpacePlatform { get; set; }
    
    
    // Event allowing sub-scribers to get a more immediate update of the player's spacePlatform then those that subscribe to the player's OnSpacePlatformChanged event...
    public Action<SpacePlatform> OnUpdateSpacePlatform;

    public void Awake()
    {
        _player = GetComponentInParent<Player>();
    }

    public void Start()
    {
        ConnectedSpacePlatform = DataManager.Instance.GetSpacePlatformById(_player.ConnectedSpacePlatform.Value).GetValueOrDefault();
        _player.OnSpacePlatformChanged += platform =>
        {
            CollectionPoint = null;
            AtmosphereData = default;
            Room = null;
            ConnectedSpacePlatform = platform;
            ShouldUpdateRoom = true;
            OnUpdateSpacePlatform?.Invoke(platform);
        };
    }

    public void UpdateRoom(bool shouldUpdateRoom, Vector3? overridePosition = null)
    {
        // With no connected platform this becomes false even when true was passed, which stops
        // further room lookups.
        ShouldUpdateRoom = shouldUpdateRoom && ConnectedSpacePlatform != null;
        if (!ShouldUpdateRoom)
        {
            return;
        }
        
        Vector3 position = overridePosition ?? transform.position;

        CollectionPoint = ConnectedSpacePlatform.WorldPointToRoomPoint(position);
        RoomPoint newPoint = CollectionPoint;
        
        RoomAtmosphereController newRoom;
        if (ConnectedSpacePlatform.TryGetComponent(out RoomAtmosphereController roomAtmosphereController))
        {
            newRoom = roomAtmosphereController;
        }
        else
        {
            // Returns before the room cases, so Room keeps its previous value even though
            // CollectionPoint was already updated.
            Debug.LogError($"Player {_player.ClientPlayer} SpacePlatform {ConnectedSpacePlatform} does not have a RoomAtmosphereController.");
            return;
        }
        
        // Cases in order: a missing point or a boundary point leaves no room. An empty grid cell
        // at the floored coordinates also leaves no room; point (3.7, 2.2), for example, checks
        // cell [3, 2]. With no current room, the controller supplies one. Otherwise the current
        // room is kept unless its ShipPoints lack the point's local position offset by the
        // controller's world position.
        if (newPoint == null || IsOnBoundry(newPoint))
        {
            Room = null;
        }
        else if (ConnectedSpacePlatform == null || ConnectedSpacePlatform.Grid == null ||
                 ConnectedSpacePlatform.Grid[Mathf.FloorToInt(newPoint.X), Mathf.FloorToInt(newPoint.Y)] == null)
        {
            Room = null;
        }
        else if (Room == null)
        {
            Room = newRoom.Get(newPoint);
        }
        else if (!Room.ShipPoints.Contains(newPoint.transform.localPosition + newRoom.transform.position))
        {
            Room = newRoom.Get(newPoint);
        }
    }

    public void UpdateData(Vector3? overridePosition = null)
    {
        if (!ShouldUpdateRoom) return;

        UpdateRoom(ShouldUpdateRoom, overridePosition);
        if (!ShouldUpdateRoom) return;
        
        // ConnectedSpacePlatform is non-null here, because ShouldUpdateRoom can only be true when
        // it is set.
        AtmosphereData = Room == null ? ConnectedSpacePlatform.Atmosphere : Room.AtmosphereValues;
    }
}
