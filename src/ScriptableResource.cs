using UnityEngine;

/// <summary>
/// A resource the fabricator sells by the unit.
/// </summary>
public class ScriptableResource : ScriptableObject
{
    public int CostPerUnit;
}
