using UnityEngine;

/// <summary>
/// A ship component the fabricator can print, of one ComponentType.
/// </summary>
public class ScriptableComponent : ScriptableObject
{
    public ComponentType ComponentType;
}
