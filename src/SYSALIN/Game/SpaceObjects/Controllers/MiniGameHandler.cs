using System.Collections.Generic;
using Photon.Pun;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The hacking mini-games in progress: which hacker is working on the things of which owner.
    /// </summary>
    public static class MiniGameHandler
    {
        /// <summary>
        /// One hacker at work, by its network view.
        /// </summary>
        public class Hacker
        {
            public readonly PhotonView PV;

            public Hacker(PhotonView pv)
            {
                PV = pv;
            }
        }

        private static readonly Dictionary<int, Hacker> _hackers = new Dictionary<int, Hacker>();

        /// <summary>
        /// Records that the hacker has started working on the owner's things.
        /// </summary>
        public static void StartHack(int owningId, PhotonView hacker)
        {
            _hackers[owningId] = new Hacker(hacker);
        }

        public static void EndHack(int owningId)
        {
            _hackers.Remove(owningId);
        }

        /// <summary>
        /// The hacker working on the owner's things; null when none is.
        /// </summary>
        public static Hacker GetHacker(int owningId)
        {
            return _hackers.TryGetValue(owningId, out var hacker) && hacker.PV != null ? hacker : null;
        }
    }
}
