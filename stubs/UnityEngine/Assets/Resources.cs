// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset): assets by path from a registry that code and tests fill; an unknown path loads null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets by path. There are no asset files: <see cref="Register"/> files an object under a path (as under a
    /// Resources folder, without extension); loading an unknown path answers null, and LoadAll an empty array.
    /// Registered game objects are treated as prefabs: scene loads leave them alone and they belong to no scene.
    /// </summary>
    public static class Resources
    {
        private static readonly List<KeyValuePair<string, Object>> s_Assets = new List<KeyValuePair<string, Object>>();
        private static bool s_Hooked;

        private static string Normalize(string path)
        {
            if (path == null)
            {
                return string.Empty;
            }
            path = path.Replace('\\', '/').Trim().Trim('/');
            return path;
        }

        /// <summary>Files <paramref name="asset"/> under <paramref name="path"/> (several assets may share a path).</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is null)
            {
                throw new ArgumentNullException(nameof(asset));
            }
            if (!s_Hooked)
            {
                s_Hooked = true;
                Engine.Resetting += Clear;
            }
            s_Assets.Add(new KeyValuePair<string, Object>(Normalize(path), asset));
        }

        /// <summary>Removes every asset filed under <paramref name="path"/>.</summary>
        public static void Unregister(string path)
        {
            var key = Normalize(path);
            s_Assets.RemoveAll(pair => string.Equals(pair.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Forgets every registered asset.</summary>
        public static void Clear() => s_Assets.Clear();

        internal static bool IsRegisteredAsset(Object asset) => s_Assets.Any(pair => ReferenceEquals(pair.Value, asset));

        private static IEnumerable<Object> At(string path, Type type)
        {
            var key = Normalize(path);
            return s_Assets
                .Where(pair => string.Equals(pair.Key, key, StringComparison.OrdinalIgnoreCase) && pair.Value != null && type.IsInstanceOfType(pair.Value))
                .Select(pair => pair.Value);
        }

        private static IEnumerable<Object> Under(string path, Type type)
        {
            var key = Normalize(path);
            var prefix = key.Length == 0 ? string.Empty : key + "/";
            return s_Assets
                .Where(pair => (string.Equals(pair.Key, key, StringComparison.OrdinalIgnoreCase) || pair.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    && pair.Value != null && type.IsInstanceOfType(pair.Value))
                .Select(pair => pair.Value);
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance) => At(path, systemTypeInstance ?? typeof(Object)).FirstOrDefault();

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        public static Object[] LoadAll(string path, Type systemTypeInstance) => Under(path, systemTypeInstance ?? typeof(Object)).ToArray();

        public static T[] LoadAll<T>(string path) where T : Object => Under(path, typeof(T)).Cast<T>().ToArray();

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));

        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest(path, type ?? typeof(Object));
            PendingOperations.Add(request);
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var operation = new AsyncOperation();
            PendingOperations.Add(operation);
            return operation;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static T GetBuiltinResource<T>(string path) where T : Object => Load<T>(path);

        /// <summary>Every live object of the type, active or not, assets included.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type) => Engine.FindObjects(type, true).ToArray();

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.FindObjects(typeof(T), true).Cast<T>().ToArray();
    }

    /// <summary>A text or binary file asset.</summary>
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        /// <summary>Stand-in entry point: a binary asset.</summary>
        public TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? Array.Empty<byte>();
        }

        public string text => Encoding.UTF8.GetString(m_Bytes);

        public byte[] bytes => m_Bytes;

        public long dataSize => m_Bytes.LongLength;

        public override string ToString() => text;
    }
}
