/*
 * Tracks the survivor quest's wave count and NPC level range on the master client, applies that
 * range to the session and the active sector, and shares both values with other clients through
 * Photon serialization. ActivateQuest must run first to bind the session and subscribe to sector
 * entry. Each entered sector then adds a wave and, outside sector 0, raises the level range before
 * pushing it out.
 */
using System;
using SYSALIN;
using SYSALIN.Space;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Network;
using Gameplay.Quests;
using Photon.Pun;
using Unity.Mathematics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.Events;
using ExitGames.Client.Photon;
using JetBrains.Annotations;
using static Unity.Mathematics.math;
using ResourceAssets;
using Unity.Profiling;
using GUID = System.Guid;

/// <summary>   Handles player progression inside survivor quest. </summary>
public class SurvivorQuestManager : QuestTypeManager, IPunObservable
{
	/// <summary>
	/// Single instance, set by the first Awake and cleared in OnDestroy.
	/// </summary>
	public static SurvivorQuestManager instance;
	
	public static SurvivorQuestManager Instance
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

	public GameSession gameSession;
	public Quest quest;

	/// <summary>
	/// ActivateQuest sets x to 1; every method here that changes the range keeps each part at 1 or
	/// above.
	/// </summary>
	public int2 currentSectorLevelOverride;
	public int waveCount;

	public Action<int> OnWaveChanged;

	public void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogError("ERROR - INSTANCE EXISTS ALREADY");
		}
	}

	public void ActivateQuest(GameSession session, Quest q)
	{
		gameSession = session;
		quest = q;
		
		currentSectorLevelOverride.x = 1;
		gameSession.OnSectorEntered += SectorEntered;
	}
	
	public void OnDestroy()
	{
		if (gameSession != null)
		{
			gameSession.OnSectorEntered -= SectorEntered;
		}

		instance = null;
	}

	public void SectorEntered(GameSessionSector obj)
	{
		if (!PhotonEngine.IsMasterClient())
		{
			return;
		}

		// The wave counter advances on every entered sector, including sector 0, before the level
		// step is skipped there.
		ModifyWaveCount(1);

		// Avoid changing level for Sector 0, it sometimes breaks and becomes level 0
		if (gameSession.ActiveSector.SectorIndex == 0)
		{
			return;
		}

		// Raises the minimum by one and sets the maximum to LevelMax rounded by RoundToNearest(2)
		// plus 2, each clamped to 1..30000; for example, a minimum of 4 becomes 5.
		currentSectorLevelOverride = int2(clamp(LevelMin(currentSectorLevelOverride) + 1, 1, 30000), clamp(LevelMax(currentSectorLevelOverride).RoundToNearest(2) + 2, 1, 30000));
		UpdateSectorSpawnLevel();
	}
	
	/// <summary>   Sets the NPC level. </summary>
	///
	/// <remarks>   Do not call unless you are the master client. </remarks>
	public void SetNpcLevel(int2 level)
	{
		// Both parts must lie in 1..30000; otherwise the call logs an error and keeps the current
		// range.
		if (level.x < 1 || level.x > 30000 || level.y < 1 || level.y > 30000)
		{
			Debug.LogError("ERROR - TRIED TO SET LEVEL TO AN INVALID VALUE, ERRANT VALUE: " + level, this);
			return;
		}

		currentSectorLevelOverride = level; 
		UpdateSectorSpawnLevel();
	}
	
	public void ModifyNpcLevel(int changeDelta)
	{
		ModifyNpcLevel(int2(changeDelta));
	}
	
	/// <summary>   Modifies the NPC level. </summary>
	///
	/// <remarks>   Do not call unless you are the master client. </remarks>
	public void ModifyNpcLevel(int2 changeDelta)
	{
		// A negative change to a part that is already below 2 cancels the whole call: with range
		// (1, 6) and delta (-1, -1), nothing changes.
		if ((changeDelta.x == 0 && changeDelta.y == 0) || (currentSectorLevelOverride.x < 2 && changeDelta.x < 0) || (currentSectorLevelOverride.y < 2 && changeDelta.y < 0))
			return;

		currentSectorLevelOverride += changeDelta;
		// Each part is floored at 1 after adding: (3, 5) plus (-5, -5) gives (-2, 0), which is
		// stored as (1, 1).
		if (currentSectorLevelOverride.x < 1 )
			currentSectorLevelOverride.x = 1;
		if (currentSectorLevelOverride.y < 1)
			currentSectorLevelOverride.y = 1;

		UpdateSectorSpawnLevel();
	}

	/// <summary>   Updates the sector spawn level. </summary>
	///
	/// <remarks>   Do not call unless you are the master client. </remarks>

	public void UpdateSectorSpawnLevel()
	{
		// Clients that are not the server leave the overrides alone; readers receive the range
		// through OnPhotonSerializeView.
		if (!EncounterMonitor.Instance.IsServer())
		{
			return;
		}

		int2 syncedNumber = currentSectorLevelOverride;

		GameSession.Instance.NpcSectorSpawnLevelOverride = syncedNumber;
		GameSession.Instance.NpcSectorLevelOverride = syncedNumber;
		
		if(GameSession.Instance.ActiveSector != null)
		{
			var levelSettings = GameSession.Instance.ActiveSector.LevelSettings;
			levelSettings.MinBossDeathPlacementLevel = LevelMin(syncedNumber);
			levelSettings.MaxBossDeathPlacementLevel = LevelMax(syncedNumber);
			levelSettings.AsteroidLootLevelMin = LevelMin(syncedNumber);
			levelSettings.AsteroidLootLevelMax = LevelMax(syncedNumber);
			levelSettings.AsteroidLootLevelOverride = syncedNumber;
			levelSettings.GateLootLevelMin = LevelMin(syncedNumber);
			levelSettings.GateLootLevelMax = LevelMax(syncedNumber);
			levelSettings.LootLevelOverride = syncedNumber;
			levelSettings.NpcLevelMin = LevelMin(syncedNumber);
			levelSettings.NpcLevelMax = LevelMax(syncedNumber);

			foreach (var o in GameSession.Instance.ActiveSector.spaceObjects)
			{
				// Existing enemies are re-levelled only when the sector's level settings ask for
				// object levels to be overridden.
				if (o is FenbeRoObject cso && levelSettings.OverrideObjectLevels)
				{
					if(cso.LogicObject is Enemy enemy)
					{
						enemy.ChangeNPCLevel(syncedNumber);
					}
				}
			}
		}
	}
	
	
	/// <summary>   Gets the wave count. </summary>
	///
	/// <returns>   The wave count. </returns>
	public int GetWaveCount()
	{
		return waveCount;
	}

	/// <summary>   Sets the wave count. </summary>
	///
	/// <remarks>   Do not call unless you are the master client. </remarks>
	///
	/// <param name="count">	Number of. </param>
	public void SetWaveCount(int count)
	{
		// Counts outside 1..30000 are logged and rejected without raising OnWaveChanged.
		if (count < 1 || count > 30000)
		{
			Debug.LogError("ERROR - TRIED TO SET WAVE COUNT TO AN INVALID VALUE, ERRANT VALUE: " + count, this);
			return;
		}

		waveCount = count;
		OnWaveChanged?.Invoke(waveCount);
	}
	
	/// <summary>   Modify wave count. </summary>
	///
	/// <param name="changeDelta">	The change delta. </param>
	public void ModifyWaveCount(int changeDelta)
	{
		//Adds the sent value to the current waveCount, and syncs it between players.

		if (changeDelta == 0 || (waveCount < 2 && changeDelta < 0))
			return;

		// Zero is ignored, and so is any decrease from a count below 2; otherwise the count is
		// floored at 1, so 3 with -5 becomes 1.
		waveCount += changeDelta;
		if (waveCount < 1)
			waveCount = 1;
		OnWaveChanged?.Invoke(waveCount);
	}
	
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.IsWriting)
		{
			// The writer sends the range and then the wave count; readers overwrite both fields in
			// that order without raising OnWaveChanged.
			stream.SendNext(currentSectorLevelOverride);
			stream.SendNext(waveCount);
		}
		else
		{
			currentSectorLevelOverride = (int2)stream.ReceiveNext();
			waveCount = (int)stream.ReceiveNext();
		}
	}
	
}
