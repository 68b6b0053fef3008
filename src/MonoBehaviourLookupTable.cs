/*
 * Awake builds a dictionary from the serialized list, keyed by each component's exact runtime
 * type. Lookup by a base type finds nothing, and two entries of the same type make Add throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonoBehaviourLookupTable : MonoBehaviour
{
    public List<MonoBehaviour> MonoBehaviours;

    [NonSerialized] public Dictionary<Type, MonoBehaviour> MonoBehavioursByType;

    public void Awake()
    {
        MonoBehavioursByType = new Dictionary<Type, MonoBehaviour>(MonoBehaviours.Count);

        for (var i = 0; i < MonoBehaviours.Count; i++)
        {
            var mb = MonoBehaviours[i];
            MonoBehavioursByType.Add(mb.GetType(), mb);
        }
    }
}
