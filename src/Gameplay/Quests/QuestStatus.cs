using System;

namespace Gameplay.Quests
{
    /// <summary>
    /// Whether a quest is running, for what shows it (markers and the like): inactive until the
    /// quest starts; listeners hear each change with the new inactive flag.
    /// </summary>
    public class QuestStatus
    {
        public bool inactive = true;

        public event Action<QuestStatus, bool> Changed;

        public void SetInactive(bool value)
        {
            if (inactive == value)
            {
                return;
            }
            inactive = value;
            Changed?.Invoke(this, value);
        }
    }
}
