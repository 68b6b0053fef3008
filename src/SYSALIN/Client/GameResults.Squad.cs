using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Client
{
    public partial class GameResults
    {
        /// <summary>
        /// The user ids recorded as the squad the local player played this session with.
        /// </summary>
        public readonly HashSet<string> SquadUserIds = new HashSet<string>();

        /// <summary>
        /// The user ids of the other players who started the session with the local player.
        /// </summary>
        public List<string> FriendSquad =>
            PlayerIndexRankAtStart == null
                ? new List<string>()
                : PlayerIndexRankAtStart.Keys.Where(p => p != null && !p.IsLocal).Select(p => p.UserId ?? p.NickName).ToList();

        /// <summary>
        /// Records the squad for the session's analytics.
        /// </summary>
        public void AddFriendSquad(IEnumerable<string> userIds)
        {
            if (userIds == null)
            {
                return;
            }

            foreach (var id in userIds)
            {
                if (!string.IsNullOrEmpty(id))
                {
                    SquadUserIds.Add(id);
                }
            }
        }
    }
}
