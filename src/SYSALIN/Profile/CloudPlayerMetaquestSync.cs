using System.Collections.Generic;
using SYSALIN.Client.UserData;
using SYSALIN.Game.Player;
using Photon.Pun;

namespace SYSALIN.Profile
{
    /// <summary>
    /// Layer in the metaquest chain: passes everything to the next layer and uploads the
    /// completion times when they change.
    /// </summary>
    public class CloudPlayerMetaquestSync : ChainOfResponsibility<IPlayerMetaquestData>, IPlayerMetaquestData
    {
        public Dictionary<GUIDUnion, long> LastQuestCompletionTime => _successor?.LastQuestCompletionTime;
        public List<GUIDUnion> AvailableQuests => _successor?.AvailableQuests;

        /// <summary>
        /// Returns whatever the successor reports for the completion; the completion times are
        /// uploaded.
        /// </summary>
        public bool SetQuestComplete(GUIDUnion questId)
        {
            bool completed = _successor.SetQuestComplete(questId);
            SYSALIN.Cloud.CloudProfileWriter.WriteMetaquestCompletionTimes(_successor);
            return completed;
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
            SYSALIN.Cloud.CloudProfileWriter.WriteMetaquestCompletionTimes(_successor);
        }
    }
}
