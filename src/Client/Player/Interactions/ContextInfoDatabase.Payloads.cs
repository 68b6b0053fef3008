namespace Client.Player.Interactions
{
    using System.Collections.Generic;
    using Content;
    using UnityEngine;

    public partial class ContextInfoDatabase
    {
        /// <summary>
        /// A payload as the database knows it: its asset guid and, once loaded, its prefab.
        /// </summary>
        public class PayloadEntry
        {
            /// <summary>
            /// The loaded asset of an entry; Result stays null until the entry is loaded or when
            /// its guid names no prefab.
            /// </summary>
            public class AssetReference
            {
                public GameObject Result;
            }

            public GUIDUnion GUID;

            public readonly AssetReference Reference = new AssetReference();

            /// <summary>
            /// Loads the prefab this entry's guid names through the given service.
            /// </summary>
            public void Load(ContentService service)
            {
                service.TryLoad(GUID, out Reference.Result);
            }
        }

        /// <summary>
        /// The payload entries, in the order they were added.
        /// </summary>
        public class PayloadTable
        {
            public readonly List<PayloadEntry> data = new List<PayloadEntry>();
        }

        public readonly PayloadTable Payloads = new PayloadTable();
    }
}
