using System.Collections.Generic;
using UnityEngine;

namespace ResourceAssets
{
    public static partial class ResourceAssetRegistry
    {
        /// <summary>
        /// The registry as an object: its defs wrapped with the registry's own handle, and assets by path.
        /// </summary>
        public static RegistryView Instance { get; } = new RegistryView();

        /// <summary>
        /// The registry's defs of each kind and its assets by path.
        /// </summary>
        public class RegistryView
        {
            /// <summary>
            /// Every def of type T in the enabled containers, each in its wrapper.
            /// </summary>
            public IEnumerable<RegisteredAsset<T>> All<T>() where T : class
            {
                foreach (T def in AllDefs<T>())
                {
                    yield return new RegisteredAsset<T>(def);
                }
            }

            /// <summary>
            /// The texture at this asset path, as far as the loaded resources hold one; its Resource is null otherwise.
            /// </summary>
            public RegisteredAsset<PathAsset> Asset(string path)
            {
                return new RegisteredAsset<PathAsset>(new PathAsset(path, Resources.Load<Texture2D>(path)));
            }
        }

        /// <summary>
        /// A def as the registry hands it out; two wrappers of the same def are equal.
        /// </summary>
        public readonly struct RegisteredAsset<T> where T : class
        {
            public readonly T Data;

            public RegisteredAsset(T data)
            {
                Data = data;
            }

            public override bool Equals(object obj) => obj is RegisteredAsset<T> other && ReferenceEquals(Data, other.Data);

            public override int GetHashCode() => Data?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// A file asset found by its path.
        /// </summary>
        public class PathAsset
        {
            public readonly string Path;
            public readonly Texture2D Resource;

            public PathAsset(string path, Texture2D resource)
            {
                Path = path;
                Resource = resource;
            }
        }
    }
}
