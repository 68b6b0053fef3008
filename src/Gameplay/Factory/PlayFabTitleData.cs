using System.Collections.Generic;

namespace Gameplay.Factory
{
    /// <summary>
    /// The title data the backend hands the client; null until it has been loaded.
    /// </summary>
    public class PlayFabTitleData
    {
        public static PlayFabTitleData Instance;

        /// <summary>
        /// Items whose recycling teaches the player to make them.
        /// </summary>
        public HashSet<GUIDUnion> client_RecyclableObjects = new HashSet<GUIDUnion>();
    }
}
