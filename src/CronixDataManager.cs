using System;

/// <summary>
/// The local player's game data as it changes during play; Local is this client's. Quests and
/// Codex announce their changes to whoever tracks them (player metrics, UI).
/// </summary>
public class CronixDataManager
{
    public static CronixDataManager Local { get; } = new CronixDataManager();

    public readonly QuestData Quests = new QuestData();

    public readonly CodexData Codex = new CodexData();

    /// <summary>
    /// The player's quests.
    /// </summary>
    public class QuestData
    {
        /// <summary>
        /// Raised once the quest list has been refreshed.
        /// </summary>
        public event Action OnRefreshQuestsCompleted;

        public void RefreshQuestsCompleted()
        {
            OnRefreshQuestsCompleted?.Invoke();
        }
    }

    /// <summary>
    /// The player's codex entries.
    /// </summary>
    public class CodexData
    {
        /// <summary>
        /// Raised per unlock: whether it was instant, the entry's id and the quantity unlocked.
        /// </summary>
        public event Action<bool, GUIDUnion, int> OnEntryUnlocked;

        public void EntryUnlocked(bool instant, GUIDUnion entry, int quantity)
        {
            OnEntryUnlocked?.Invoke(instant, entry, quantity);
        }
    }
}
