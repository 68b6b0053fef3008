using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Game asset loading and the Unity cloud session the assets come through. Assets are looked
    /// up in the loaded containers (<see cref="ResourceAssetContainerBase"/>); the session is the
    /// cloud sign-in's (<see cref="SYSALIN.Cloud.Authenticate.CloudAuthenticate"/>).
    /// </summary>
    public static class ResourceAssets
    {
        /// <summary>
        /// When set, the next sign-in starts a new session instead of reusing the stored token.
        /// </summary>
        public static bool resetAuthenticationOnLoginSession;

        public static readonly InContextAssetSettings InContextAssets = new InContextAssetSettings();

        /// <summary>
        /// Finds the asset with this id and hands it to <paramref name="loaded"/>, or the reason
        /// to <paramref name="failed"/>.
        /// </summary>
        public static AssetHandle LoadOrFetchGameAsset(GUIDUnion guid, Action<AssetHandle> loaded, Action<string> failed)
        {
            var handle = LoadOrFetchGameAsset(guid);
            if (handle.Asset != null)
            {
                loaded?.Invoke(handle);
            }
            else
            {
                failed?.Invoke($"No asset with id {guid}");
            }
            return handle;
        }

        public static AssetHandle LoadOrFetchGameAsset(IResourceAsset asset, Action<AssetHandle> loaded, Action<string> failed)
        {
            if (asset == null)
            {
                failed?.Invoke("No asset");
                return new AssetHandle(null);
            }
            var handle = new AssetHandle(asset);
            loaded?.Invoke(handle);
            return handle;
        }

        public static AssetHandle LoadOrFetchGameAsset(GUIDUnion guid) => new AssetHandle(ResourceAssetContainerBase.FindAsset(guid));

        /// <summary>
        /// An instance of the asset's object for one holder.
        /// </summary>
        public static UnityEngine.Object Instantiate(IResourceAsset asset) =>
            asset != null && asset.Asset != null ? UnityEngine.Object.Instantiate(asset.Asset) : null;

        /// <summary>
        /// Signs out of the Unity cloud session (unity_disconnect); with
        /// <see cref="resetAuthenticationOnLoginSession"/> the stored credentials go too.
        /// </summary>
        public static void ResetUnitySession()
        {
            Unity.Services.Authentication.AuthenticationService.Instance.SignOut(resetAuthenticationOnLoginSession);
        }

        /// <summary>
        /// Signs in to the Unity cloud again (unity_reconnect), through the cloud sign-in.
        /// </summary>
        public static void ConnectToUnity()
        {
            var auth = SYSALIN.Cloud.Authenticate.CloudAuthenticate.Instance;
            if (auth != null)
            {
                auth.SignInToCloud();
            }
        }
    }

    /// <summary>
    /// A found (or missing) asset.
    /// </summary>
    public class AssetHandle
    {
        public AssetHandle(IResourceAsset asset)
        {
            Asset = asset;
        }

        public IResourceAsset Asset { get; }

        public T WaitForCompletionAndGetAsset<T>() where T : class => Asset as T;
    }

    public class InContextAssetSettings
    {
        public SYSALIN.Client.Player.GameInputManager.ControllerLayoutType? ForcedControllerLayout;

        public void ForceControllerLayout(SYSALIN.Client.Player.GameInputManager.ControllerLayoutType layout) =>
            ForcedControllerLayout = layout;
    }

    /// <summary>
    /// Finds assets of a type among the loaded containers and the registered assets.
    /// </summary>
    public static class AssetStore
    {
        public static readonly List<object> Registered = new List<object>();

        public static IEnumerable<T> All<T>() where T : class =>
            Registered.OfType<T>().Concat(ResourceAssetContainerBase.LoadedContainers.SelectMany(c => c.AllAssets).OfType<T>());

        public static T FindAsset<T>(Func<T, bool> match) where T : class => All<T>().FirstOrDefault(match);

        public static T FindAssetWithLiveSync<T>(Func<T, bool> match) where T : class => FindAsset(match);

        public static T FindAssetByName<T>(string assetName) where T : class, IResourceAsset =>
            All<T>().FirstOrDefault(a => a.Asset != null && a.Asset.name == assetName);
    }

    /// <summary>
    /// The asset repository: assets by id, with the pack they are listed in.
    /// </summary>
    public static class AssetRepository
    {
        public static AssetHandle LiveSyncFindAsset(GUIDUnion guid) => new AssetHandle(ResourceAssetContainerBase.FindAsset(guid));

        public static AssetHandle LiveSyncFindAsset(GUIDUnion guid, string packPath) => LiveSyncFindAsset(guid);

        public static IEnumerable<object> ResolveAllAssets(Type type, string registryPath) =>
            ResourceAssetContainerBase.LoadedContainers.SelectMany(c => c.AllAssets).Cast<object>();
    }

    /// <summary>
    /// Asset pack paths and name parts.
    /// </summary>
    public static class AssetPaths
    {
        public enum classifications
        {
            human,
            starborn,
            titan
        }

        public static readonly List<string> EnglishTalkyPacks = new List<string>();

        public static string GetPackPathFromAssetType(string assetType) => $"Assets/ScriptableObjects/Packs/{assetType}";

        /// <summary>
        /// The class name part of an asset name ("Mod_Scope" gives "Scope").
        /// </summary>
        public static string SplitClassNameFromType(string assetName)
        {
            var i = assetName.LastIndexOf('_');
            return i >= 0 ? assetName.Substring(i + 1) : assetName;
        }

        public static IEnumerable<string> GetAllEnglishTalkyPackPaths() => EnglishTalkyPacks;
    }

    /// <summary>
    /// A table of asset tables, looked up by type.
    /// </summary>
    public class AssetTable : MonoBehaviour
    {
        public List<ScriptableObject> Tables = new List<ScriptableObject>();

        public T Lookup<T>() where T : ScriptableObject => Tables.OfType<T>().FirstOrDefault();
    }

    public class AssetTableMetaData : ResourceAssetDef<GameObject>
    {
        public string displayName;
    }

    public class CarryableAssetTable : ScriptableObject
    {
        public List<CarryableDef> carryables = new List<CarryableDef>();
    }

    /// <summary>
    /// A pack's manifest: the asset names it lists.
    /// </summary>
    public class AssetPackManifest : MonoBehaviour, IResourceAsset
    {
        public AssetName assetName = new AssetName();
        public List<string> Names = new List<string>();

        public Component component => this;

        UnityEngine.Object IResourceAsset.Asset => this;

        GUIDUnion IResourceAsset.AssetGuid => default;

        public IEnumerable<string> GetNames() => Names;
    }

    public class DamageTypeDef : ResourceAssetDef<Gameplay.Damage.DamageType>
    {
    }

    public class DefenseTypeDef : ResourceAssetDef<GameObject>
    {
    }

    /// <summary>
    /// An asset's names: the one proposed for it and the one shown.
    /// </summary>
    [Serializable]
    public class AssetName
    {
        public string proposedName = "";
        public string DisplayName = "";
    }

    [Serializable]
    public class UnlockReference
    {
        public GUIDUnion Guid;
    }

    /// <summary>
    /// A clone-star object as the asset packs hold it.
    /// </summary>
    public class CloneStarObject : SYSALIN.AbstractCloneStarObject
    {
    }

    /// <summary>
    /// The object tags of an asset.
    /// </summary>
    [Serializable]
    public class ObjectTags
    {
        public List<ObjectTag> Tags = new List<ObjectTag>();

        public ObjectTag FindTag(Func<ObjectTag, bool> match) => Tags.FirstOrDefault(match);
    }

    [Serializable]
    public class ObjectTag
    {
        public string Id;
        public string Value;
    }

    public partial class ResourceAssetDef<T>
    {
        public AssetName assetName = new AssetName();
        public ObjectTags ObjectTags = new ObjectTags();

        public AssetName AssetName => assetName;

        public GUIDUnion guid => assetGuid;

        public GUIDUnion _GUID => assetGuid;

        public Component component => resource as Component ?? (resource as GameObject)?.transform;

        public static bool operator !(ResourceAssetDef<T> def) => def == null || def.resource == null;
    }
}
