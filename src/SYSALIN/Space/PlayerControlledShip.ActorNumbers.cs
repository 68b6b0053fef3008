using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Space
{
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// The actor numbers of the players aboard.
        /// </summary>
        public IEnumerable<int> CurrentPlayerActorNumbers => RegisteredOccupants.Select(player => player.ActorNumber).ToList();
    }
}
