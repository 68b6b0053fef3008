using System.Collections.Generic;

namespace ResourceAssets
{
    /// <summary>
    /// The GUIDs known to the running game, kept as one snapshot database that asset references
    /// check themselves against.
    /// </summary>
    public class GuidCache
    {
        private static GuidCache instance;

        public static GuidCache Instance
        {
            get => instance ??= new GuidCache();
            set => instance = value;
        }

        public GUIDSnapshotDatabase GUIDSnapshotDatabase = new GUIDSnapshotDatabase();
    }

    /// <summary>
    /// A snapshot of the asset GUIDs the game knows.
    /// </summary>
    public class GUIDSnapshotDatabase
    {
        public readonly HashSet<GUIDUnion> Guids = new HashSet<GUIDUnion>();

        public void Add(GUIDUnion guid)
        {
            Guids.Add(guid);
        }

        public bool Contains(GUIDUnion guid)
        {
            return Guids.Contains(guid);
        }
    }

    /// <summary>
    /// An asset a resource container lists, known by its GUID.
    /// </summary>
    public class ContainerAsset : UnityEngine.ScriptableObject
    {
        public GUIDUnion assetGuid;
    }

    /// <summary>
    /// A reference to a container asset by GUID, checked against a GUID snapshot database; it
    /// converts to its GUID (default when it refers to nothing).
    /// </summary>
    public class ContainerAssetRef<T> where T : ContainerAsset
    {
        public readonly GUIDSnapshotDatabase Database;
        public readonly GUIDUnion Guid;
        public readonly bool HasGuid;

        public ContainerAssetRef(GUIDSnapshotDatabase database, GUIDUnion? guid)
        {
            Database = database;
            HasGuid = guid.HasValue;
            Guid = guid ?? default;
        }

        /// <summary>
        /// Whether the GUID is set and listed in the database.
        /// </summary>
        public bool IsKnown => HasGuid && Database != null && Database.Contains(Guid);

        public static implicit operator GUIDUnion(ContainerAssetRef<T> reference)
        {
            return reference != null ? reference.Guid : default;
        }
    }

    /// <summary>
    /// The resource asset a game object was made from.
    /// </summary>
    public static class ResourceContainerExtensions
    {
        /// <summary>
        /// The object's self-referencing resource asset component: the first one whose GUID is
        /// set, else the first one; null when it has none.
        /// </summary>
        public static ISelfReferencingResourceAsset ToResourceContainer(this UnityEngine.GameObject gameObject)
        {
            ISelfReferencingResourceAsset first = null;
            foreach (UnityEngine.Component component in gameObject.GetComponents<UnityEngine.Component>())
            {
                if (component is ISelfReferencingResourceAsset asset)
                {
                    first ??= asset;
                    if (asset.ContainerGuid != default)
                    {
                        return asset;
                    }
                }
            }

            return first;
        }
    }
}
