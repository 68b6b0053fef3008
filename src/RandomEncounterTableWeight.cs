/*
 * A random encounter reference paired with its int weight.
 */
using System;
using ResourceAssets;
using Sirenix.OdinInspector;

[Serializable]
public class RandomEncounterTableWeight
{
    [global::ResourceAssets.RandomEncounterRef]
    public ScriptableObjectRef Encounter;
    public int weight;
}
