public partial class TwoWayDictionary<K, V>
{
    public bool ContainsValue(V value)
    {
        return backward.ContainsKey(value);
    }

    /// <summary>
    /// Removes the pair only when the key maps to that value; false otherwise.
    /// </summary>
    public bool Remove(K key, V value)
    {
        if (!forward.TryGetValue(key, out V stored) || !Equals(stored, value))
            return false;

        forward.Remove(key);
        backward.Remove(value);
        return true;
    }
}
