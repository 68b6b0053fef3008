using System;
using System.Collections.Generic;
using SYSALIN.Rewards;

public partial class LootboxRewardDisplay
{
    /// <summary>
    /// Runs once the opened box's reward is claimed and the screen closes.
    /// </summary>
    public Action Closed;

    /// <summary>
    /// Opens a lootbox: plays its opening with the first reward it gives. onOpened runs once the
    /// box has opened; onClosed runs once the reward is claimed and the screen hides (right after
    /// onOpened when there is no claim button). It is a duplicate when the local player already
    /// holds the reward. The animator lets go of the previous box's callbacks first.
    /// </summary>
    public void OpenLootbox(GUIDUnion lootbox, List<GUIDUnion> rewards, Action onOpened, Action onClosed)
    {
        if (rewards == null || rewards.Count == 0)
        {
            onClosed?.Invoke();
            return;
        }

        animator.Stop();
        RewardModel reward = new RewardModel(rewards[0], 1);

        Action opened = null;
        opened = () =>
        {
            animator.finishCallback -= opened;
            onOpened?.Invoke();
            if (claimButton == null)
                onClosed?.Invoke();
        };
        animator.finishCallback += opened;

        if (claimButton != null)
            Closed = onClosed;

        bool isDuplicate = SYSALIN.Game.Player.NetworkedPlayer.LocalPlayerInstance?.Rewards.Exists(held => held.Guid.Equals(rewards[0]) && held.Quantity > 0) == true;
        ShowLootBox(null, reward, isDuplicate);
    }
}
