using System.Collections.Generic;
using SYSALIN.Client.UserData;
using SYSALIN.Game.Player;
using Photon.Pun;

namespace SYSALIN.Profile
{
    /// <summary>
    /// Pass-through layer; LastQuestCompletionTime and AvailableQuests are not forwarded and stay
    /// null.
    /// </summary>
    public class CloudPlayerMetaquestSync : ChainOfResponsibility<IPlayerMetaquestData>, IPlayerMetaquestData
    {
        public Dictionary<GUIDUnion, long> LastQuestCompletionTime { get; }
        public List<GUIDUnion> AvailableQuests { get; }

        /// <summary>
        /// Returns whatever the successor reports for the completion.
        /// </summary>
        public bool SetQuestComplete(GUIDUnion questId)
        {
            return _successor.SetQuestComplete(questId);
        }

        public bool IsQuestAvailable(GUIDUnion questId)
        {
            return _successor.IsQuestAvailable(questId);
        }

        public void RefreshQuestAvailability()
        {
            _successor.RefreshQuestAvailability();
        }

        public void Reset()
        {
            _successor.Reset();
        }
    }
}
