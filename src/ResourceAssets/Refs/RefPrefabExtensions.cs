using System;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// The prefab a game object reference points at, as a game object or one of its components;
    /// and references made from a System.Guid (its first eight bytes are the id, as
    /// GUIDUnion.ToGuid writes it).
    /// </summary>
    public static class RefPrefabExtensions
    {
        public static T GetPrefab<T>(this TypedAssetRef<GameObject> reference) where T : UnityEngine.Object
        {
            GameObject prefab = reference?.Asset;
            if (prefab == null)
            {
                return null;
            }
            if (prefab is T asT)
            {
                return asT;
            }
            return typeof(Component).IsAssignableFrom(typeof(T)) ? prefab.GetComponent(typeof(T)) as T : null;
        }

        public static GUIDUnion ToGUIDUnion(Guid guid)
        {
            return new GUIDUnion(BitConverter.ToInt64(guid.ToByteArray(), 0));
        }
    }

    public partial class FenbeRoObjectRef
    {
        public static FenbeRoObjectRef Create(Guid guid)
        {
            return new FenbeRoObjectRef { guid = RefPrefabExtensions.ToGUIDUnion(guid) };
        }
    }
}
