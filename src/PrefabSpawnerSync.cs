/*
 * Keeps a single scene instance that spawns prefabs and FenbeRoObjects on each client from Photon
 * RPCs. It rebuilds each asset's Guid from an int array and instantiates the asset locally.
 */
using SYSALIN.Space;
using ResourceAssets;
using Unity.Mathematics;
using UnityEngine;
using Photon.Pun;
using SYSALIN.Network;

using GUID = System.Guid;

public partial class PrefabSpawnerSync : MonoBehaviourPun
{
    public static PrefabSpawnerSync instance;
    public static PrefabSpawnerSync Instance
	{
		get
		{
			return instance;
		}
		set
		{
			instance = value;
		}
	}

	public void Awake()
	{
		// The first instance to wake keeps the slot; later instances only log an error and leave
		// the slot unchanged.
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogError("ERROR - INSTANCE EXISTS ALREADY");
		}
	}

	public void OnEnable()
	{
		FrameClock.OnUpdate.AddListener(FrameClock.Phase.AfterSyncSubmit, DoAfterPollNetworkSync, true);
		SectorController.OnSectorExited += OnSectorExited;
	}

	public void OnDisable()
	{
		// Passes false where OnEnable passed true, pairing with the removal of the sector-exit
		// handler.
		FrameClock.OnUpdate.AddListener(FrameClock.Phase.AfterSyncSubmit, DoAfterPollNetworkSync, false);
		SectorController.OnSectorExited -= OnSectorExited;
	}

	public void OnSectorExited(GameSessionSector sector)
	{
	}

	public void SpawnFenbeRoObject(GUIDUnion guid, Vector3 position, Quaternion rotation)
	{
		SpawnFenbeRoObject_RPC(guid, position, rotation);
	}
	
	[PunRPC]
	public void SpawnPrefabInSector(int[] guidIntArray, Vector3 position, Quaternion rotation)
	{
		Debug.Log($"Recieved Sector Spawn Request for {guidIntArray}");
		// The int array is turned back into bytes for the Guid constructor; the prefab is resolved
		// from that Guid, and a local copy is created at the given position and rotation.
		GameObject objectToSpawn = GameObjectRef.Create(new System.Guid((IntConverter.IntArrayToByteArray(guidIntArray)))).GetPrefab<GameObject>();
		Instantiate(objectToSpawn, position, rotation);
	}

	[PunRPC]
	public void SpawnFenbeRoObjectInSector(int[] guidIntArray, Vector3 position, Quaternion rotation)
	{
		Debug.Log($"Recieved Sector FenbeRoObject Spawn Request for {guidIntArray}");
		FenbeRoObject objectToSpawn = FenbeRoObjectRef.Create(new System.Guid((IntConverter.IntArrayToByteArray(guidIntArray)))).GetPrefab<FenbeRoObject>();
		Instantiate(objectToSpawn, position, rotation);
	}
}
