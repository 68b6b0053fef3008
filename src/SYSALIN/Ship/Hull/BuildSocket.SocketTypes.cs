using System.Collections.Generic;

namespace SYSALIN.Ship.Hull
{
    public partial class BuildSocket
    {
        /// <summary>
        /// The kinds of box the socket takes, each with how many: one of its own size.
        /// </summary>
        public Dictionary<BuildSize, byte> SocketTypes => new Dictionary<BuildSize, byte> { { Size, 1 } };
    }
}
