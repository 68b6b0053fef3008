using System;

namespace Gameplay.Quests
{
    public partial class Quest
    {
        /// <summary>
        /// The quest when it is of the type asked for; else null.
        /// </summary>
        public static Quest FindQuest(Quest quest, Type type)
        {
            return quest != null && type.IsInstanceOfType(quest) ? quest : null;
        }
    }
}
