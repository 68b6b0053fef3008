using System;
using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Client.Player.Cosmetic
{
    /// <summary>
    /// The jetpack cosmetics known to the game, by id (GUIDUnion.ToGuid): its thrust trails and the
    /// colours it can be painted in. Whoever loads the cosmetics fills them.
    /// </summary>
    public static class JetpackCosmetic
    {
        public static readonly Dictionary<Guid, PlayerJetpackTrailDef> TrailCosmetics = new Dictionary<Guid, PlayerJetpackTrailDef>();

        public static readonly Dictionary<Guid, PlayerColorKey> ColorCosmetics = new Dictionary<Guid, PlayerColorKey>();
    }
}
