// Stand-in for Unity's render pipeline core (UnityEngine.Rendering.SerializedDictionary): a dictionary that copies itself to and from key and value lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    /// <summary>
    /// A dictionary whose keys and values are stored, for serialization, as <typeparamref name="SK"/>
    /// and <typeparamref name="SV"/> in two parallel lists; subclasses say how each is converted.
    /// </summary>
    [Serializable]
    public abstract class SerializedDictionary<K, V, SK, SV> : Dictionary<K, V>, ISerializationCallbackReceiver
    {
        [SerializeField] private List<SK> m_Keys = new List<SK>();
        [SerializeField] private List<SV> m_Values = new List<SV>();

        public abstract SK SerializeKey(K key);
        public abstract SV SerializeValue(V value);
        public abstract K DeserializeKey(SK serializedKey);
        public abstract V DeserializeValue(SV serializedValue);

        /// <summary>Writes every entry into the key and value lists.</summary>
        public void OnBeforeSerialize()
        {
            m_Keys.Clear();
            m_Values.Clear();
            foreach (KeyValuePair<K, V> pair in this)
            {
                m_Keys.Add(SerializeKey(pair.Key));
                m_Values.Add(SerializeValue(pair.Value));
            }
        }

        /// <summary>Rebuilds the entries from the key and value lists, pairing them by index.</summary>
        public void OnAfterDeserialize()
        {
            Clear();
            int count = Math.Min(m_Keys.Count, m_Values.Count);
            for (int i = 0; i < count; i++)
            {
                this[DeserializeKey(m_Keys[i])] = DeserializeValue(m_Values[i]);
            }
        }
    }
}
