using System;
using SYSALIN.Rewards;

namespace SYSALIN.Game.Player
{
    public partial class NetworkedPlayer
    {
        private UnlockableRegistry _unlockableRegistry;

        /// <summary>
        /// The player's unlockables, found among the rewards it holds.
        /// </summary>
        public UnlockableRegistry UnlockableRegistry => _unlockableRegistry ??= new UnlockableRegistry(FindReward);
    }

    /// <summary>
    /// A player's unlockables by id: each is the reward the player holds with that id.
    /// </summary>
    public class UnlockableRegistry
    {
        private readonly Func<GUIDUnion, RewardModel> _find;

        public UnlockableRegistry(Func<GUIDUnion, RewardModel> find)
        {
            _find = find;
        }

        public bool TryGetEntry(GUIDUnion guid, out UnlockableEntry entry)
        {
            RewardModel reward = _find(guid);
            entry = reward != null ? new UnlockableEntry(guid, reward) : null;
            return entry != null;
        }
    }

    /// <summary>
    /// One unlockable: its id and the model it unlocks.
    /// </summary>
    public class UnlockableEntry
    {
        public readonly GUIDUnion Guid;

        public readonly object Model;

        public UnlockableEntry(GUIDUnion guid, object model)
        {
            Guid = guid;
            Model = model;
        }
    }
}
