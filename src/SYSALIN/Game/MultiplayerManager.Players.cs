using System.Collections.Generic;
using SYSALIN.Client.UserData;

namespace SYSALIN.Game
{
    /// <summary>
    /// The room's players as the scenario criteria read them: the local player's rank and skills,
    /// the other players' ranks and mutators, and the players the room holds.
    /// </summary>
    public partial class MultiplayerManager
    {
        /// <summary>
        /// The local player's side: its rank and the skills it runs with.
        /// </summary>
        public LocalPlayerState PlayerController { get; } = new LocalPlayerState();

        /// <summary>
        /// The ranks of the other players in the room (the local player's is in PlayerController).
        /// </summary>
        public readonly List<PlayerRank> Ranks = new List<PlayerRank>();

        /// <summary>
        /// Each other player's skills by nickname: skill to the players that have it.
        /// </summary>
        public readonly Dictionary<string, Dictionary<GUIDUnion, List<Photon.Realtime.Player>>> PlayerMutators = new Dictionary<string, Dictionary<GUIDUnion, List<Photon.Realtime.Player>>>();

        public RoomPlayerLifecycle PlayerLifecycleManager { get; } = new RoomPlayerLifecycle();

        /// <summary>
        /// A player's rank.
        /// </summary>
        public struct PlayerRank
        {
            public int value;

            public PlayerRank(int value)
            {
                this.value = value;
            }

            public static implicit operator int(PlayerRank rank) => rank.value;
        }

        /// <summary>
        /// The local player's rank and skills.
        /// </summary>
        public class LocalPlayerState
        {
            public PlayerSkillSet Skills { get; } = new PlayerSkillSet();
        }

        /// <summary>
        /// A player's current rank and the skills instantiated for it, each with the players that share it.
        /// </summary>
        public class PlayerSkillSet
        {
            public PlayerRank CurrentRank;

            public SkillRegistry Instantiated { get; } = new SkillRegistry();
        }

        /// <summary>
        /// Skills by id, each with the players that have it.
        /// </summary>
        public class SkillRegistry
        {
            public readonly Dictionary<GUIDUnion, List<Photon.Realtime.Player>> Dictionary = new Dictionary<GUIDUnion, List<Photon.Realtime.Player>>();
        }

        /// <summary>
        /// The players in the room and the quest result flags the room ended with.
        /// </summary>
        public class RoomPlayerLifecycle
        {
            public List<Photon.Realtime.Player> RoomPlayers => new List<Photon.Realtime.Player>(Photon.Pun.PhotonNetwork.PlayerList);

            public QuestResult QuestResultFlagsCritical;
        }
    }
}
