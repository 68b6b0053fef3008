namespace Content
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The game's content services.
    /// </summary>
    public static class Content
    {
        /// <summary>
        /// The service whose loaded assets stay for the whole session.
        /// </summary>
        public static ContentService PersistentService { get; } = new ContentService();
    }

    /// <summary>
    /// Loads assets by guid from the registered assets and keeps what it has loaded.
    /// </summary>
    public class ContentService
    {
        private readonly Dictionary<GUIDUnion, GameObject> _loaded = new Dictionary<GUIDUnion, GameObject>();

        /// <summary>
        /// The prefab the guid names, loaded once and handed back from then on; false and null
        /// when the guid names no prefab.
        /// </summary>
        public bool TryLoad(GUIDUnion guid, out GameObject asset)
        {
            if (_loaded.TryGetValue(guid, out asset) && asset != null)
            {
                return true;
            }

            if (guid.Get(out asset))
            {
                _loaded[guid] = asset;
                return true;
            }

            return false;
        }
    }
}
