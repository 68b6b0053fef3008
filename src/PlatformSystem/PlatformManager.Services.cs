using System;
using System.Collections.Generic;

namespace PlatformSystem
{
    public partial class PlatformManager
    {
        /// <summary>
        /// The platform's music integration (its soundtrack hook).
        /// </summary>
        public class PlatformMusic
        {
            public MusicSetup Setup = new MusicSetup();
        }

        /// <summary>
        /// The platform music set-up; started once the player reaches space.
        /// </summary>
        public class MusicSetup
        {
            public int TimesStarted { get; private set; }

            public event Action Started;

            /// <summary>
            /// Starts the platform's music set-up (a repeat call starts it again).
            /// </summary>
            public void Taco()
            {
                TimesStarted++;
                Started?.Invoke();
            }
        }

        /// <summary>
        /// The platform voice chat ids of the room's players.
        /// </summary>
        public class PlatformVoip
        {
            public readonly Dictionary<Photon.Realtime.Player, string> VoipIds = new Dictionary<Photon.Realtime.Player, string>();

            public void SetIDToPlayer(string voipId, Photon.Realtime.Player player)
            {
                if (player != null)
                {
                    VoipIds[player] = voipId;
                }
            }

            public void RemovePlayerFromTable(Photon.Realtime.Player player)
            {
                if (player != null)
                {
                    VoipIds.Remove(player);
                }
            }

            public bool TryGetID(Photon.Realtime.Player player, out string voipId)
            {
                voipId = null;
                return player != null && VoipIds.TryGetValue(player, out voipId);
            }
        }

        public static readonly PlatformMusic Music = new PlatformMusic();

        public readonly PlatformVoip Voip = new PlatformVoip();
    }
}
