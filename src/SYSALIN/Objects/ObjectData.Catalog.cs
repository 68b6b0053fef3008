using System.Collections.Generic;

namespace SYSALIN.Objects
{
    public partial class ObjectData
    {
        /// <summary>
        /// The catalog of player objects, by their id.
        /// </summary>
        public static ObjectDataCatalog Instance { get; } = new ObjectDataCatalog();
    }

    /// <summary>
    /// The player objects by id, each with whether it is only active in the editor.
    /// </summary>
    public class ObjectDataCatalog
    {
        public readonly Dictionary<GUIDUnion, Entry> objectDataDic = new Dictionary<GUIDUnion, Entry>();

        /// <summary>
        /// One player object of the catalog.
        /// </summary>
        public class Entry
        {
            public GUIDUnion Guid;

            public bool onlyActiveInEditor;
        }
    }
}
