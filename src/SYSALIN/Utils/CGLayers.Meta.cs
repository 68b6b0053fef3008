using System.Collections.Generic;

namespace SYSALIN
{
    public static partial class CGLayers
    {
        /// <summary>
        /// The meta layer: the databases of tracks and their awards.
        /// </summary>
        public class MetaLayer
        {
            public readonly MetaDatabases Databases = new MetaDatabases();
        }

        /// <summary>
        /// The meta databases; AllTracks holds every track.
        /// </summary>
        public class MetaDatabases
        {
            public readonly TrackDatabase AllTracks = new TrackDatabase();
        }

        /// <summary>
        /// A database of tracks and the awards they give.
        /// </summary>
        public class TrackDatabase
        {
            public readonly AwardTable awards = new AwardTable();
        }

        /// <summary>
        /// The awards; EAIdCards are the id cards given to early-access players.
        /// </summary>
        public class AwardTable
        {
            public readonly List<string> EAIdCards = new List<string>();
        }

        public static readonly MetaLayer Meta = new MetaLayer();
    }
}
