/*
 * Describes a ship to spawn: a reference prefab, a homunculus override, and socket entries holding
 * payloads for module sockets and core system sockets. InitializeShip instantiates the prefab,
 * then fills the core system sockets, then the module sockets from these entries. The class also
 * saves and loads itself as JSON, merges another loadout in by socket id, and lists socket
 * contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;
using Gameplay;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ResourceAssets;
using UnityEngine;
using Debugger = SYSALIN.Debug;

[Serializable]
public partial class ShipLoadout
{
	[CarryableItemPicker]
	public CarryableRef HomunculusOverride;
	
	[PlayerShipRef]
	public MonoBehaviourRef ReferenceShip;

	/// <summary>
	/// Sockets is read without a null check everywhere; CoreSystemSockets may be null in
	/// GetAllShelves, GetAllResourceInfos, GetAllModulesOnSockets and LoadCoreSystemData.
	/// </summary>
	public List<ShipSocketEntry> Sockets;
	public List<ShipSocketEntry> CoreSystemSockets;
	
	/// <summary>
	/// Left out of JSON; LoadAwakeningData reads it when building the session's additional sectors.
	/// </summary>
	[JsonIgnore]
	public List<GameSessionAsset> AdditionalAssets;

	public void LoadShipData(PlayerControlledShip ship)
	{
	}

	public void LoadAdditionalAssetData(PlayerShip ship)
	{
		
	}

	/// <summary>
	/// Entries without a payload, or with no hull socket whose ReferenceId matches, are skipped;
	/// the rest have InitClientData called before being placed.
	/// </summary>
	public void LoadCoreSystemData(PlayerControlledShip ship)
	{
		if (CoreSystemSockets == null || CoreSystemSockets.Count <= 0)
			return;
		
		foreach (var entry in CoreSystemSockets)
		{
			if (entry.Payload == null)
				continue;
			var socket = ship.ActiveHull.CoreSystemSockets.Find(item => item.ReferenceId == entry.SocketId);

			if (!socket)
				continue;

			entry.Payload.InitClientData();
			ship.AddPayloadToSocket(entry.Payload, socket);
		}
	}

	public ShipAssetRef[] GetUpgradeRefs(List<CarryablesSocket> sockets)
	{
		// Every socket passed must have a payload, since its source object is read unchecked.
		return sockets.Select(socket => new ShipAssetRef(socket.Payload.SourceObject)).ToArray(); 
	}
	
	
	public void LoadModuleSocketData(BuildSocketController socketController)
	{
		// Refreshes the fixed sockets from the controller's GameObject before any payload is set.
		// For each entry, OverrideIndex is its socket id and PayloadSocket is the position of the
		// first entry with that id. For example, ids [4, 7] give PayloadSocket 1 for id 7.
		socketController.BuildSockets.CachedFixedSockets = CarryablesSocket.GetCarryablesFixedSockets(socketController.gameObject);
		foreach (var shipSocketEntry in Sockets)
		{
			socketController.OverrideIndex = shipSocketEntry.SocketId;
			if (TryGetIndexOfSocketId(Sockets, shipSocketEntry.SocketId, out int index))
				socketController.PayloadSocket = index;
			if (shipSocketEntry.Payload != null)
				socketController.SetPayloadToSocket(shipSocketEntry.Payload);
		}
	}

	/// <summary>
	/// Steps run in a fixed order: instantiate, core system sockets, module sockets, and last the
	/// socket index update from resources.
	/// </summary>
	public PlayerControlledShip InitializeShip(Vector3 Position, Quaternion Rotation)
	{
		Debugger.LogClient($"[ShipLoadout] Creating Ship {ReferenceShip.GetResourceAssetPath()}");
		
		PlayerControlledShip SpawnedShip = UnityEngine.Object.Instantiate(ReferenceShip.GetResourceGameObject().GetComponent<PlayerControlledShip>(), Position, Rotation);
		LoadShipData(SpawnedShip);
		LoadCoreSystemData(SpawnedShip);
		LoadModuleSocketData(SpawnedShip.BuildSocketController);
		SpawnedShip.BuildSocketController.UpdateSocketIndexFromResources();

		return SpawnedShip;
	}

	public void ClearAllShelfPayloads()
	{
		foreach (var socketEntry in Sockets)
		{
			socketEntry.Payload = null;
		}
	}

	public void SaveToFile(string filePath)
	{
		var jsonSettings = Json.DefaultAssetSerializerSettings;
		string jsonString = JsonConvert.SerializeObject(this, jsonSettings);
		// Saves with the shared asset serializer settings, while LoadFromFile reads back through
		// FromJObject's own settings.
		ReadWrite.WriteToFile(jsonString, filePath, false);
	}
	
	public static ShipLoadout LoadFromFile(string path)
	{
		// Returns null when the file does not exist.
		if (!ReadWrite.FileExists(path))
		{
			Debugger.LogError("[ShipLoadout] Could not find ship at " + path);
			return null;
		}

		string json = ReadWrite.ReadString(path);

		var shipData = JObject.Parse(json);

		return FromJObject(shipData);
	}
	
	public JObject AsJObject()
	{
		JsonSerializerSettings jsonSettings = new JsonSerializerSettings()
		{
			Formatting = Formatting.None,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore
		};
		jsonSettings.Converters.Add(new GUIDUnionConverterMinified());

		return JObject.FromObject(this, JsonSerializer.Create(jsonSettings));
	}
	
	public static ShipLoadout FromJObject(JObject jObj)
	{
		var jsonSettings = new JsonSerializerSettings()
		{
			MissingMemberHandling = MissingMemberHandling.Ignore,
			Converters = { new GUIDUnionConverterMinified() },
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		return jObj.ToObject<ShipLoadout>(JsonSerializer.Create(jsonSettings));
	}

	/// <summary>
	/// Lazily yields the module sockets first and then the core system sockets when that list
	/// exists.
	/// </summary>
	public IEnumerable<ShipSocketEntry> GetAllShelves()
	{
		foreach (var socketEntry in Sockets)
		{
			yield return socketEntry;
		}
		if (CoreSystemSockets != null)
		{
			foreach (var socketEntry in CoreSystemSockets)
			{
				yield return socketEntry;
			}
		}
	}

	/// <summary>
	/// Merges by socket id: a matching entry is replaced, otherwise the entry is appended. For
	/// example, own ids [1, 2] merged with [2, 3] give [1, 2', 3]. Both CoreSystemSockets lists
	/// must be non-null.
	/// </summary>
	public void AppendOrReplaceLoadoutItems(ShipLoadout playerShipDefinition)
	{
		foreach (var socket in playerShipDefinition.Sockets)
		{
			if (TryGetIndexOfSocketId(Sockets, socket.SocketId, out var index))
				Sockets[index] = socket;
			else
				Sockets.Add(socket);
		}
		foreach (var socket in playerShipDefinition.CoreSystemSockets)
		{
			if (TryGetIndexOfSocketId(CoreSystemSockets, socket.SocketId, out var index))
				CoreSystemSockets[index] = socket;
			else
				CoreSystemSockets.Add(socket);
		}
	}

	[Pure]
	public bool TryGetIndexOfSocketId(List<ShipSocketEntry> socketList, int socketId, out int index)
	{
		for (int i = 0; i < socketList.Count; i++)
		{
			if (socketList[i].SocketId == socketId)
			{
				index = i;
				return true;
			}
		}
		index = -1;
		return false;
	}

	/// <summary>
	/// Each resource payload contributes the interactable at the index of its ShelfType;
	/// shelvesOnly stops after the module sockets.
	/// </summary>
	public List<Client.Player.Interactions.ContextInfo> GetAllResourceInfos(bool shelvesOnly = false)
	{
		var allInfos = new List<Client.Player.Interactions.ContextInfo>();
		foreach (var shelfEntry in Sockets)
		{
			if (shelfEntry is { Payload: not null, Payload: CarryableResourcePayload resourceShelf })
			{
				allInfos.Add(resourceShelf.Resource.Interactables[(int)resourceShelf.ShelfType]);
			}
		}
		if (shelvesOnly)
			return allInfos;

		foreach (var moduleSocketEntry in CoreSystemSockets ?? Enumerable.Empty<ShipSocketEntry>())
		{
			if (moduleSocketEntry is { Payload: not null, Payload: CarryableResourcePayload resourceModule })
			{
				allInfos.Add(resourceModule.Resource.Interactables[(int)resourceModule.ShelfType]);
			}
		}
		return allInfos;
	}

	/// <summary>
	/// Skips sockets with id -1, and keeps only module payloads whose source is a
	/// CarryableItemPickerAttribute.
	/// </summary>
	public List<GUIDUnion> GetAllModulesOnSockets()
	{
		var allGUIDs = new List<GUIDUnion>();

		foreach (var socket in Sockets) {
			if (socket.SocketId != -1)
			{
				if (socket.Payload is CarryableModulePayload { ModuleSource: CarryableItemPickerAttribute sourceObject })
					allGUIDs.Add(sourceObject.GUID);
			}
		}
		
		foreach (ShipSocketEntry coreSocket in CoreSystemSockets ?? Enumerable.Empty<ShipSocketEntry>()) {
			if (coreSocket.SocketId != -1)
			{
				if(coreSocket.Payload is CarryableModulePayload { ModuleSource: CarryableItemPickerAttribute sourceObject })
				allGUIDs.Add(sourceObject.GUID);
			}
		}

		return allGUIDs;
	}
}
