using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ResourceAssets
{
    /// <summary>
    /// The container of one kind of asset (T), listed as defs (V) under their ids. The enabled
    /// container of each kind is its Instance; without one, an empty container is made on first use,
    /// so that lookups answer "none" and code can register its own assets in it.
    /// </summary>
    public class ResourceAssetContainer<U, T, V> : ResourceAssetContainerBase
        where U : ResourceAssetContainerBase
        where T : Object
        where V : ResourceAssetDef<T>
    {
        private static U _instance;

        [SerializeField] public ResourceAssetList<V> Assets = new ResourceAssetList<V>();

        public static U Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (U)CreateInstance(typeof(U));
                }

                return _instance;
            }
            set => _instance = value;
        }

        public override IEnumerable<IResourceAsset> AllAssets => (IEnumerable<IResourceAsset>)Assets ?? Array.Empty<IResourceAsset>();

        /// <summary>The def with this id; null if none.</summary>
        public V Get(GUIDUnion guid)
        {
            if (Assets == null)
            {
                return null;
            }

            for (int i = 0; i < Assets.Length; i++)
            {
                if (Assets[i] != null && Assets[i].GUID == guid)
                {
                    return Assets[i];
                }
            }

            return null;
        }

        /// <summary>The def at this place in the list; null when out of range.</summary>
        public V Get(int index)
        {
            return Assets != null && index >= 0 && index < Assets.Length ? Assets[index] : null;
        }

        /// <summary>The def whose id the asset carries; null if none.</summary>
        public V GetAssetDefBySelfRef(ISelfReferencingResourceAsset asset)
        {
            return asset == null ? null : Get(asset.ContainerGuid);
        }

        public override bool HasAssetWithGuid(GUIDUnion guid) => Get(guid) != null;

        public override IResourceAsset GetAsset(GUIDUnion guid) => Get(guid);

        /// <summary>The place of the def with this id in the list; -1 if none.</summary>
        public virtual int GetIndexOfAsset(GUIDUnion guid)
        {
            if (Assets == null)
            {
                return -1;
            }

            for (int i = 0; i < Assets.Length; i++)
            {
                if (Assets[i] != null && Assets[i].GUID == guid)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Lists the def under its id, replacing one with the same id, and makes it findable by id.
        /// </summary>
        public void AddAsset(V def)
        {
            if (def == null)
            {
                return;
            }

            int index = GetIndexOfAsset(def.GUID);
            if (index >= 0)
            {
                Withdraw(Assets[index]);
                Assets[index] = def;
            }
            else
            {
                Assets ??= new ResourceAssetList<V>();
                Assets.Add(def);
            }

            Publish(def);
        }

        /// <summary>
        /// Lists the object under the id it carries (or a new id from its name), if it is of this
        /// container's kind and not listed yet.
        /// </summary>
        public override bool TryRegisterAsset(Object targetObject)
        {
            if (!(targetObject is T asset))
            {
                return false;
            }

            GUIDUnion guid = targetObject.GuidFromUnityObject();
            if (guid.IsEmpty)
            {
                guid = GUIDUnion.Parse(targetObject.name);
                if (targetObject is ISelfReferencingResourceAsset self)
                {
                    self.ContainerGuid = guid;
                }
            }

            if (HasAssetWithGuid(guid))
            {
                return false;
            }

            V def = Activator.CreateInstance<V>();
            def.assetGuid = guid;
            def.resource = asset;
            AddAsset(def);
            return true;
        }

        public override void OnEnable()
        {
            if (_instance == null || _instance == this)
            {
                _instance = this as U;
            }

            base.OnEnable();
        }

        public override void OnDisable()
        {
            base.OnDisable();
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
