using System;
using RSG;
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;

/// <summary>
/// GameSession's play: starting the session, its trackers while it runs, the sector it moves to
/// next, and how it ended with its results.
/// </summary>
public partial class GameSession
{
	/// <summary>
	/// Server time in milliseconds at which the session was started.
	/// </summary>
	[NonSerialized]
	public int SessionStartTime;

	[NonSerialized]
	public HornEventLogger HornEventLogger;

	[NonSerialized]
	public HullUsageTracker HullUsageTracker;

	[NonSerialized]
	public ClientGameState SuccessOrFailState;

	[NonSerialized]
	public GameSessionGameResult Results;

	/// <summary>
	/// The difficulty level the session is played at.
	/// </summary>
	public int ChaosLevel => difficultyState?.GetEnemyBaseLevel() ?? 0;

	/// <summary>
	/// The index of the sector after the active one.
	/// </summary>
	public int NextRoomIndex => ActiveSectorId + 1;

	/// <summary>
	/// Whether the encounter of the active sector has been cleared.
	/// </summary>
	public bool EncounterCompleted()
	{
		return ActiveSector != null && ActiveSector.IsClear;
	}

	/// <summary>
	/// Starts the session, restoring the preserved one when given: a fresh id, the start time,
	/// fresh trackers and, for a session with a quest, the quest loaded. Resolved once the session
	/// is ready.
	/// </summary>
	public IPromise Initiate(PreservedGameSession preservedGameSession = null)
	{
		if (preservedGameSession != null)
		{
			preservedQuestData = preservedGameSession.PreservedQuest;
			LoadPreservedData();
		}

		GenerateSessionID();
		SessionTimeStarted = DateTime.UtcNow;
		SessionStartTime = ClientState.ServerTimeMs;
		HornEventLogger = new HornEventLogger();
		HullUsageTracker = new HullUsageTracker();
		if (SessionQuestAsset != null || activeQuestManager != null)
		{
			LoadQuest(preservedQuestData);
		}
		return Promise.Resolved();
	}
}
