using System.Collections.Generic;

namespace Client
{
    /// <summary>
    /// An item the game can hand out: its GUID, the asset it is made from, and the factory data
    /// that says what making it takes.
    /// </summary>
    public class ItemDescriptor
    {
        public GUIDUnion Guid;

        /// <summary>
        /// The item it is made from.
        /// </summary>
        public GUIDUnion Source;

        /// <summary>
        /// What making the item takes, per factory; null for items no factory makes.
        /// </summary>
        public List<object> FactoryDatas;

        public GUIDUnion CreateGUID() => Guid;
    }
}
