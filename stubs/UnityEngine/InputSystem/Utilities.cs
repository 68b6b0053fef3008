// Stand-in for the Input System package (UnityEngine.InputSystem.Utilities): read-only views over the stand-in's lists.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.InputSystem.Utilities
{
    /// <summary>A read-only view of an array slice, as the input system hands out its controls, devices and bindings.</summary>
    public struct ReadOnlyArray<TValue> : IReadOnlyList<TValue>
    {
        private readonly TValue[] m_Array;
        private readonly int m_StartIndex;
        private readonly int m_Length;

        public ReadOnlyArray(TValue[] array)
        {
            m_Array = array;
            m_StartIndex = 0;
            m_Length = array?.Length ?? 0;
        }

        public ReadOnlyArray(TValue[] array, int index, int length)
        {
            m_Array = array;
            m_StartIndex = index;
            m_Length = length;
        }

        public int Count => m_Length;

        public TValue this[int index]
        {
            get
            {
                if (index < 0 || index >= m_Length)
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
                return m_Array[m_StartIndex + index];
            }
        }

        public TValue[] ToArray()
        {
            var result = new TValue[m_Length];
            if (m_Length > 0)
            {
                Array.Copy(m_Array, m_StartIndex, result, 0, m_Length);
            }
            return result;
        }

        /// <summary>
        /// A null predicate throws NullReferenceException here only when the view is non-empty, and
        /// gives -1 on an empty view; the package throws ArgumentNullException up front instead.
        /// </summary>
        public int IndexOf(Predicate<TValue> predicate)
        {
            for (var i = 0; i < m_Length; ++i)
            {
                if (predicate(m_Array[m_StartIndex + i]))
                {
                    return i;
                }
            }
            return -1;
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            for (var i = 0; i < m_Length; ++i)
            {
                yield return m_Array[m_StartIndex + i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public static implicit operator ReadOnlyArray<TValue>(TValue[] array) => new ReadOnlyArray<TValue>(array);
    }

    /// <summary>Search helpers over <see cref="ReadOnlyArray{TValue}"/>.</summary>
    public static class ReadOnlyArrayExtensions
    {
        public static bool Contains<TValue>(this ReadOnlyArray<TValue> array, TValue value) where TValue : IEquatable<TValue>
        {
            for (var i = 0; i < array.Count; ++i)
            {
                if (array[i].Equals(value))
                {
                    return true;
                }
            }
            return false;
        }

        public static int IndexOfReference<TValue>(this ReadOnlyArray<TValue> array, TValue value) where TValue : class
        {
            for (var i = 0; i < array.Count; ++i)
            {
                if (ReferenceEquals(array[i], value))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
