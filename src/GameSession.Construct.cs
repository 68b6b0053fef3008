using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ResourceAssets;

/// <summary>
/// GameSession as a start makes it: the quest it plays, its starting mutators and the ship it is
/// played with.
/// </summary>
public partial class GameSession
{
	/// <summary>
	/// The id of the ship the session is played with.
	/// </summary>
	[JsonProperty]
	public GUIDUnion Ship;

	public GameSession()
	{
	}

	public GameSession(QuestAssetRef quest, List<GUIDUnion> mutators, PlayerShipRef ship)
	{
		SessionQuestAsset = quest;
		StartingMutators = mutators ?? new List<GUIDUnion>();
		Ship = ship != null ? ship.GUID : default;
	}
}
