using System;
using System.Collections.Generic;

/// <summary>
/// Base of the dictionaries the inspector edits: a concrete subclass per key and value type lets
/// the engine serialize it.
/// </summary>
[Serializable]
public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue>
{
}
