using System;
using System.Collections.Generic;
using System.Linq;
using ResourceAssets;

namespace SYSALIN
{
    /// <summary>
    /// The game's registry of asset lists the debug tools walk: the carryables, the custom
    /// spawnables and the sectors.
    /// </summary>
    public partial class GameReg
    {
        public static readonly AssetRefList Carryables = new AssetRefList(() =>
            ResourceAssetRegistry.AllDefs<CarryableDef>().Select(def => new AssetRef(def.AssetGuid, def.name)));

        public static readonly SpawnableFileList Spawnables = new SpawnableFileList();

        public static readonly AssetRefList Sectors = new AssetRefList(() =>
            ResourceAssetRegistry.AllDefs<UniverseLocationDef>()
                .Where(def => def.Asset is Code.Gameplay.Sector)
                .Select(def => new AssetRef(def.AssetGuid, def.name, def.Asset)));
    }

    /// <summary>
    /// An asset by its id, with the name players read and the asset itself when loaded.
    /// </summary>
    public class AssetRef
    {
        public readonly GUIDUnion AssetGuid;
        public readonly AssetRefItem UItem;
        public readonly UnityEngine.Object Asset;

        public AssetRef(GUIDUnion assetGuid, string name, UnityEngine.Object asset = null)
        {
            AssetGuid = assetGuid;
            UItem = new AssetRefItem(name);
            Asset = asset;
        }
    }

    /// <summary>
    /// What the UI shows of an asset.
    /// </summary>
    public class AssetRefItem
    {
        public readonly string Name;

        public AssetRefItem(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// A list of assets, read from the loaded definitions each time it is asked for.
    /// </summary>
    public class AssetRefList
    {
        private readonly Func<IEnumerable<AssetRef>> _source;

        public AssetRefList(Func<IEnumerable<AssetRef>> source)
        {
            _source = source;
        }

        public List<AssetRef> GetAssetRefList()
        {
            return _source().ToList();
        }
    }

    /// <summary>
    /// The custom spawnables by their file names, each with its display name.
    /// </summary>
    public class SpawnableFileList
    {
        private readonly Dictionary<string, string> _displayNames = new Dictionary<string, string>();

        public void Register(string filename, string displayName)
        {
            _displayNames[filename] = displayName;
        }

        public IEnumerable<string> GetFilenames()
        {
            return _displayNames.Keys.ToList();
        }

        /// <summary>
        /// The display name of the file; throws KeyNotFoundException for one not registered.
        /// </summary>
        public string GetDisplayName(string filename)
        {
            return _displayNames[filename];
        }
    }

    /// <summary>
    /// The custom spawnables' names.
    /// </summary>
    public static class SpawnablesService
    {
        public static string GetSpawnableDisplayName(string filename)
        {
            return GameReg.Spawnables.GetDisplayName(filename);
        }
    }
}
