/// <summary>
/// TwoWayDictionary looked up from either side by name: the first side's key of a second-side
/// value, and the other way round.
/// </summary>
public partial class TwoWayDictionary<K, V>
{
    public int Count => forward.Count;

    public K FirstKeyByValue(V value) => backward[value];

    public V SecondKeyByValue(K key) => forward[key];

    /// <summary>
    /// The same as SecondKeyByValue.
    /// </summary>
    public V MultiKeyByValue(K key) => forward[key];
}
