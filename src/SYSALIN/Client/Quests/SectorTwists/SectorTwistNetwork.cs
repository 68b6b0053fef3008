using Client.Player.Interactions;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// The network side of the twists: the room's clock in ticks of 60 a second, and the game
    /// contexts their warnings are shown in.
    /// </summary>
    public class SectorTwistNetwork
    {
        public const int TICKS_PER_SECOND = 60;

        public static readonly SectorTwistNetwork Shared = new SectorTwistNetwork();

        /// <summary>
        /// The room's clock now.
        /// </summary>
        public ServerTimeInfo ServerTime => new ServerTimeInfo(PhotonNetwork.Time);

        /// <summary>
        /// A new context for the game's hologram; the taker disposes it.
        /// </summary>
        public bool TryGetGameContext(out ContextInfo info)
        {
            info = ScriptableObject.CreateInstance<ContextInfo>();
            return info != null;
        }

        /// <summary>
        /// A moment of the room's clock, in seconds and in ticks.
        /// </summary>
        public readonly struct ServerTimeInfo
        {
            public readonly double TimeAsDouble;

            public ServerTimeInfo(double seconds)
            {
                TimeAsDouble = seconds;
            }

            public float TimeAsFloat => (float)TimeAsDouble;

            public long Tick => (long)(TimeAsDouble * TICKS_PER_SECOND);
        }
    }
}
