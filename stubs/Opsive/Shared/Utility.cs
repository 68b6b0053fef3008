// Stand-in for the Opsive shared utilities (Opsive.Shared.Utility): plain helpers with real math.
namespace Opsive.Shared.Utility
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A growable array that exposes its element count as <c>size</c>.
    /// </summary>
    public class ResizableArray<T>
    {
        private readonly List<T> m_Items = new List<T>();

        public int size => m_Items.Count;
        public int Count => m_Items.Count;
        public T this[int index] { get => m_Items[index]; set => m_Items[index] = value; }

        public void Add(T item) { m_Items.Add(item); }
        public bool Remove(T item) { return m_Items.Remove(item); }
        public void RemoveAt(int index) { m_Items.RemoveAt(index); }
        public void Clear() { m_Items.Clear(); }
        public bool Contains(T item) { return m_Items.Contains(item); }
        public int IndexOf(T item) { return m_Items.IndexOf(item); }
        public T[] ToArray() { return m_Items.ToArray(); }
    }

    /// <summary>
    /// Math helpers.
    /// </summary>
    public static class MathUtility
    {
        private static readonly System.Random s_Random = new System.Random();

        /// <summary>
        /// A random value in [min, max).
        /// </summary>
        public static float RandomFloat(float min, float max)
        {
            lock (s_Random)
            {
                return min + (float)s_Random.NextDouble() * (max - min);
            }
        }

        /// <summary>
        /// The rotation, given relative to the space <paramref name="worldRotation"/>, in world space.
        /// </summary>
        public static Quaternion TransformQuaternion(Quaternion worldRotation, Quaternion rotation)
        {
            return worldRotation * rotation;
        }

        /// <summary>
        /// The world rotation expressed relative to the space <paramref name="worldRotation"/>.
        /// </summary>
        public static Quaternion InverseTransformQuaternion(Quaternion worldRotation, Quaternion rotation)
        {
            return Quaternion.Inverse(worldRotation) * rotation;
        }

        /// <summary>
        /// As <see cref="TransformQuaternion(Quaternion, Quaternion)"/>, with the space given as an up direction.
        /// </summary>
        public static Quaternion TransformQuaternion(Quaternion rotation, Vector3 up)
        {
            return TransformQuaternion(Quaternion.FromToRotation(Vector3.up, up), rotation);
        }

        /// <summary>
        /// As <see cref="InverseTransformQuaternion(Quaternion, Quaternion)"/>, with the space given as an up direction.
        /// </summary>
        public static Quaternion InverseTransformQuaternion(Quaternion rotation, Vector3 up)
        {
            return InverseTransformQuaternion(Quaternion.FromToRotation(Vector3.up, up), rotation);
        }

        /// <summary>
        /// True if the layer is in the mask.
        /// </summary>
        public static bool InLayerMask(int layer, int layerMask)
        {
            return ((1 << layer) & layerMask) != 0;
        }

        /// <summary>
        /// Removes the component of the vector along the normal.
        /// </summary>
        public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 normal)
        {
            return vector - normal * Vector3.Dot(vector, normal);
        }
    }

    /// <summary>
    /// Type lookup by name.
    /// </summary>
    public static class TypeUtility
    {
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        /// <summary>
        /// The type with the full name, searched in every loaded assembly; null when none.
        /// </summary>
        public static Type GetType(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            lock (s_Types)
            {
                if (s_Types.TryGetValue(name, out var type))
                {
                    return type;
                }
                type = Type.GetType(name);
                if (type == null)
                {
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        type = assembly.GetType(name);
                        if (type != null)
                        {
                            break;
                        }
                    }
                }
                s_Types[name] = type;
                return type;
            }
        }
    }

    /// <summary>
    /// Helpers around engine objects.
    /// </summary>
    public static class UnityEngineUtility
    {
        /// <summary>
        /// True when the object is a live engine object, also for destroyed objects that compare equal to null.
        /// </summary>
        public static bool IsValid(UnityEngine.Object obj)
        {
            return obj != null;
        }
    }

    /// <summary>
    /// Text lookup. There are no string tables behind it, so an entry hands back its key.
    /// </summary>
    public static class Localization
    {
        public static string Get(string key)
        {
            return key;
        }
    }
}
