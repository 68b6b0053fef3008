using System;
using System.Collections;
using System.Collections.Generic;
using GUITemplate;
using SYSALIN.Rewards;

namespace SYSALIN.Game.Player
{
    public partial class NetworkedPlayer
    {
        /// <summary>
        /// The networked player of this client; null until it has started.
        /// </summary>
        public static NetworkedPlayer LocalPlayerInstance { get; private set; }

        /// <summary>
        /// Waits until this client's networked player exists, then hands it to onFound.
        /// </summary>
        public static IEnumerator LocalPlayerInstanceCo(Action<NetworkedPlayer> onFound)
        {
            while (LocalPlayerInstance == null)
                yield return null;
            onFound?.Invoke(LocalPlayerInstance);
        }

        public override void Start()
        {
            base.Start();
            if (IsMine)
                LocalPlayerInstance = this;
        }

        /// <summary>
        /// The rewards the player holds, each with its count (Quantity).
        /// </summary>
        public readonly List<RewardModel> Rewards = new List<RewardModel>();

        /// <summary>
        /// Raised each time a reward count changes.
        /// </summary>
        public readonly HubEvent RewardsChanged = new HubEvent();

        /// <summary>
        /// A demo player sees the rewards but can't claim them.
        /// </summary>
        public bool IsDemoPlayer { get; set; }

        /// <summary>
        /// The XP the player got back for rewards it already held.
        /// </summary>
        public int CompensationXp { get; private set; }

        /// <summary>
        /// Gives the player one of the reward. With compensateDuplicate, a reward the player
        /// already holds gives XP instead (overrideDuplicateXp when above 0, else the reward's own
        /// duplicate amount).
        /// </summary>
        public void GrantReward(GUIDUnion reward, bool compensateDuplicate = false, int overrideDuplicateXp = 0)
        {
            RewardModel held = FindReward(reward);
            if (compensateDuplicate && held != null && held.Quantity > 0)
            {
                held.IsDuplicate = true;
                CompensationXp += overrideDuplicateXp > 0 ? overrideDuplicateXp : (int)held.Costs.DuplicateReward.Value.Amount;
                RewardsChanged.Publish();
                return;
            }

            UpdateRewards(reward, 1);
        }

        /// <summary>
        /// Changes the count of a reward by delta; a reward not held yet is added, one whose count
        /// reaches 0 is removed.
        /// </summary>
        public void UpdateRewards(GUIDUnion reward, int delta)
        {
            RewardModel held = FindReward(reward);
            if (held == null)
            {
                held = new RewardModel(reward, 0);
                Rewards.Add(held);
            }

            held.Quantity = System.Math.Max(0, held.Quantity + delta);
            if (held.Quantity == 0)
                Rewards.Remove(held);
            RewardsChanged.Publish();
        }

        private RewardModel FindReward(GUIDUnion reward)
        {
            foreach (RewardModel held in Rewards)
            {
                if (held.Guid.Equals(reward))
                    return held;
            }
            return null;
        }

        private readonly Dictionary<PlayerContent, GuiTemplateHandleCG.PLAYER_PLAYERCONTENT_LOCK_STATE> _contentLockStates =
            new Dictionary<PlayerContent, GuiTemplateHandleCG.PLAYER_PLAYERCONTENT_LOCK_STATE>();

        /// <summary>
        /// Raised with the content and its new lock state.
        /// </summary>
        public event Action<PlayerContent, GuiTemplateHandleCG.PLAYER_PLAYERCONTENT_LOCK_STATE> PlayerContentLockStateChanged;

        /// <summary>
        /// Whether the player has the content; LOCKED until it is set.
        /// </summary>
        public GuiTemplateHandleCG.PLAYER_PLAYERCONTENT_LOCK_STATE GetPlayerContentLockState(PlayerContent content)
        {
            return content != null && _contentLockStates.TryGetValue(content, out var state)
                ? state
                : GuiTemplateHandleCG.PLAYER_PLAYERCONTENT_LOCK_STATE.LOCKED;
        }

        public void UpdatePlayerContentLockState(PlayerContent content, GuiTemplateHandleCG.PLAYER_PLAYERCONTENT_LOCK_STATE state)
        {
            _contentLockStates[content] = state;
            PlayerContentLockStateChanged?.Invoke(content, state);
        }
    }
}
