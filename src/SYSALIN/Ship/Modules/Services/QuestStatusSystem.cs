using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Passes on to the quests what happens aboard that they follow, such as the medbay's clone
    /// tubes changing state.
    /// </summary>
    public class QuestStatusSystem
    {
        public static QuestStatusSystem Instance { get; } = new QuestStatusSystem();

        /// <summary>
        /// Raised with the tube whose state changed.
        /// </summary>
        public event Action<CloneTube> MedbayTubeStatusChanged;

        /// <summary>
        /// The tube whose state changed last.
        /// </summary>
        public CloneTube LastChangedTube { get; private set; }

        public void NotifyMedbayTubeStatusChange(CloneTube tube)
        {
            LastChangedTube = tube;
            MedbayTubeStatusChanged?.Invoke(tube);
        }
    }
}
