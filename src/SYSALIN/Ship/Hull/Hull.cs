using System;
using System.Collections.Generic;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Player.Interactions.Build;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A hull as build streams name it: by the owner kind and an id. It keeps its build sockets, one
    /// per build mode at the mode's index; a socket joins when it is serialized.
    /// </summary>
    public partial class Hull
    {
        private static readonly Dictionary<(PlayerType, string), Hull> _hulls = new Dictionary<(PlayerType, string), Hull>();

        public readonly PlayerType PlayerType;
        public readonly string Id;
        public readonly BuildSocket[] Sockets = new BuildSocket[Enum.GetValues(typeof(BuildMode)).Length];

        public Hull(PlayerType playerType, string id)
        {
            PlayerType = playerType;
            Id = id;
        }

        public static Hull GetOrCreateFromID(PlayerType playerType, string id)
        {
            var key = (playerType, id ?? string.Empty);
            if (!_hulls.TryGetValue(key, out Hull hull))
            {
                hull = new Hull(playerType, key.Item2);
                _hulls[key] = hull;
            }

            return hull;
        }

        public void SetSocket(BuildMode buildMode, BuildSocket socket)
        {
            Sockets[(int)buildMode] = socket;
        }
    }
}
