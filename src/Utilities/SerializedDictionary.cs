/*
 * A dictionary whose stored keys and values are the runtime keys and values themselves: all four
 * conversion overrides return their argument unchanged. SetOwner records a Unity object in owner.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace Utilities
{
    [Serializable]
    public class SerializedDictionary<K, V> : SerializedDictionary<K, V, K, V>
    {
        public UnityEngine.Object owner;

        public void SetOwner(UnityEngine.Object o)
        {
            owner = o;
        }

        public override K SerializeKey(K key)
        {
            return key;
        }

        public override V SerializeValue(V val)
        {
            return val;
        }

        public override K DeserializeKey(K key)
        {
            return key;
        }

        public override V DeserializeValue(V val)
        {
            return val;
        }
    }
}
