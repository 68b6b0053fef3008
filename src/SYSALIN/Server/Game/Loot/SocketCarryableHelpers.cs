using System.Collections.Generic;

namespace SYSALIN.Server.Game.Loot
{
    /// <summary>
    /// Packs the layout of a station's sockets into the single byte the station syncs.
    /// </summary>
    public static class SocketCarryableHelpers
    {
        /// <summary>
        /// One bit per socket, in socket order, set for each socket that holds something; sockets
        /// past the eighth do not fit and are left out. The owner's id names the station the
        /// layout belongs to.
        /// </summary>
        public static byte GenerateSocketStates(List<SocketCarryable> sockets, int ownerGuid)
        {
            byte states = 0;
            for (int i = 0; i < sockets.Count && i < 8; i++)
            {
                if (sockets[i] != null && sockets[i].IsFilled)
                {
                    states |= (byte)(1 << i);
                }
            }

            return states;
        }
    }
}
