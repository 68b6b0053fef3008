using System;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A serialisable reference to a resource asset by its id, resolved through the containers.
    /// </summary>
    [Serializable]
    public partial class ResourceAssetRef
    {
        [SerializeField] public GUIDUnion guid;

        public ResourceAssetRef()
        {
        }

        public ResourceAssetRef(GUIDUnion guid)
        {
            this.guid = guid;
        }

        public GUIDUnion GUID
        {
            get => guid;
            set => guid = value;
        }

        /// <summary>True while no id is set.</summary>
        public bool IsNoneOrNull => guid.IsUnassigned();

        /// <summary>True when an id is set and an enabled container lists it.</summary>
        public bool IsValidRef => !IsNoneOrNull && GUIDUnion.GetAssetFromGUID(guid) != null;

        public bool IsValid => IsValidRef;

        /// <summary>The def with this id in the container U; null if none.</summary>
        public V GetAsset<U, T, V>()
            where U : ResourceAssetContainerBase
            where T : UnityEngine.Object
            where V : ResourceAssetDef<T>
        {
            return IsNoneOrNull ? null : (ResourceAssetContainer<U, T, V>.Instance as ResourceAssetContainer<U, T, V>)?.Get(guid);
        }

        /// <summary>The def with this id in any enabled container; null if none.</summary>
        public IResourceAsset GetAsset() => IsNoneOrNull ? null : GUIDUnion.GetAssetFromGUID(guid);

        public GUIDUnion GetGUID() => guid;

        /// <summary>The name under which the referred asset is instantiated over the network.</summary>
        public string ResourcePath => guid.ToResourceName();

        public string AsSimpleString() => ResourcePath;

        /// <summary>The key the referred asset is found by at run time: its id as text.</summary>
        public string ToRuntimeKey() => guid.ToString();

        /// <summary>The name of the referred asset, or its id as text while none is listed.</summary>
        public string GetAssetName()
        {
            UnityEngine.Object asset = GetAsset()?.Asset;
            return asset != null ? asset.name : guid.ToString();
        }

        /// <summary>The referred asset when it is a TAsset; null if none.</summary>
        public TAsset GetResourceAsset<TAsset>() where TAsset : UnityEngine.Object
        {
            return GetAsset()?.Asset as TAsset;
        }

        /// <summary>
        /// The context info of the referred asset: from its def, or from the asset itself when it
        /// presents itself; null if none.
        /// </summary>
        public IResourceAssetContextInfo GetContextInfo()
        {
            IResourceAsset def = GetAsset();
            if (def is IPresentableResourceAsset presentable)
            {
                return presentable.ContextInfo;
            }

            UnityEngine.Object asset = def?.Asset;
            if (asset is IPresentableResourceAsset presentableAsset)
            {
                return presentableAsset.ContextInfo;
            }

            return asset as IResourceAssetContextInfo;
        }

        public override string ToString() => guid.ToString();

        /// <summary>True while an id is set.</summary>
        public bool HasRef => !IsNoneOrNull;

        public bool IsEmpty() => IsNoneOrNull;

        /// <summary>The id this refers to.</summary>
        public GUIDUnion TargetGuid => guid;

        /// <summary>Holds once the reference names an asset an enabled container lists.</summary>
        public ResolveCondition OnResolve => new ResolveCondition(() => IsValidRef);

        /// <summary>The kind part of the id this refers to.</summary>
        public GUIDUnion.GUIDType unionType => guid.unionType;

        public GUIDUnion AssetGUID => guid;

        /// <summary>The referred asset's name, or its id as text while none is listed.</summary>
        public string Name => GetAssetName();

        public string ScriptableObjectName => GetAssetName();

        /// <summary>The key the referred asset is found by at run time.</summary>
        public string AssetKey => ToRuntimeKey();

        /// <summary>
        /// The referred asset as a TValue: the asset itself, or a component of it when it is a
        /// game object or a component; null if none.
        /// </summary>
        public TValue GetValue<TValue>() where TValue : class
        {
            UnityEngine.Object obj = GetAsset()?.Asset;
            if (obj is TValue value)
            {
                return value;
            }

            if (obj is GameObject go)
            {
                return go.GetComponent(typeof(TValue)) as TValue;
            }

            if (obj is Component component)
            {
                return component.GetComponent(typeof(TValue)) as TValue;
            }

            return null;
        }

        public TValue TryResolveValue<TValue>() where TValue : class => GetValue<TValue>();

        /// <summary>The referred prefab: the asset when it is a game object, else the object of the component; null if none.</summary>
        public GameObject GameObject
        {
            get
            {
                UnityEngine.Object obj = GetAsset()?.Asset;
                if (obj is GameObject go)
                {
                    return go;
                }

                return obj is Component component ? component.gameObject : null;
            }
        }

        public GameObject GetResourceGameObject() => GameObject;

        public GameObject FetchAssetReferenceLocal() => GameObject;

        public string GetResourceAssetPath() => ResourcePath;

        /// <summary>Points the reference at the asset the object is listed as.</summary>
        public void SetObject(UnityEngine.Object obj)
        {
            guid = GUIDUnion.Of(obj);
        }

        /// <summary>True when the reference is there and names an asset.</summary>
        public static implicit operator bool(ResourceAssetRef reference) => reference != null && !reference.IsNoneOrNull;
    }

    /// <summary>
    /// A reference to an asset of the container U, whose defs are V and assets T.
    /// </summary>
    [Serializable]
    public class ResourceAssetRef<U, T, V> : ResourceAssetRef
        where U : ResourceAssetContainerBase
        where T : UnityEngine.Object
        where V : ResourceAssetDef<T>
    {
        public ResourceAssetRef()
        {
        }

        public ResourceAssetRef(GUIDUnion guid) : base(guid)
        {
        }

        /// <summary>The def this refers to; null if none.</summary>
        public V Def => GetAsset<U, T, V>();

        /// <summary>The asset this refers to; null if none.</summary>
        public T Asset => Def?.resource;

        public T resource => Asset;

        public T Item => Asset;

        public T Resource => Asset;

        public T Value => Asset;

        public T Get() => Asset;

        public T GetObject() => Asset;
    }

    /// <summary>
    /// A reference to an asset of type T in whichever container lists it.
    /// </summary>
    [Serializable]
    public class TypedAssetRef<T> : ResourceAssetRef where T : UnityEngine.Object
    {
        public TypedAssetRef()
        {
        }

        public TypedAssetRef(GUIDUnion guid) : base(guid)
        {
        }

        /// <summary>The asset this refers to when it is a T (a component of it, for a game object); null if none.</summary>
        public T Asset
        {
            get
            {
                UnityEngine.Object obj = GetAsset()?.Asset;
                if (obj is T asset)
                {
                    return asset;
                }

                if (obj is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
                {
                    return go.GetComponent(typeof(T)) as T;
                }

                if (obj is Component component)
                {
                    if (typeof(T) == typeof(GameObject))
                    {
                        return component.gameObject as T;
                    }

                    if (typeof(Component).IsAssignableFrom(typeof(T)))
                    {
                        return component.GetComponent(typeof(T)) as T;
                    }
                }

                return null;
            }
        }

        public T resource => Asset;

        public T Item => Asset;

        public T Resource => Asset;

        public T Value => Asset;

        public T Get() => Asset;

        public T GetObject() => Asset;
    }
}
