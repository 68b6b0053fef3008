using Gameplay.Loot;

/// <summary>
/// RoomPlayer's loot side: its actor number, whether it may receive loot rewards and the loot kinds
/// it is registered for.
/// </summary>
public partial class RoomPlayer
{
    /// <summary>
    /// Whether loot may drop as reward for this player.
    /// </summary>
    public bool CanDropLootRewards = true;

    /// <summary>
    /// The loot kinds this player is registered to receive; every player receives commons.
    /// </summary>
    public LootResourceType RegisteredLootResources = LootResourceType.Commons;

    /// <summary>
    /// The player's Photon actor number (its id in the room when it has no Photon player).
    /// </summary>
    public int ActorNumber => Player != null ? Player.ActorNumber : ID;
}
