using System;

namespace ResourceAssets
{
    public partial class GameObjectRef
    {
        /// <summary>
        /// A reference to the prefab that the guid identifies.
        /// </summary>
        public static GameObjectRef Create(Guid guid)
        {
            return new GameObjectRef { guid = RefPrefabExtensions.ToGUIDUnion(guid) };
        }
    }
}
