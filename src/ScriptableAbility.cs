using UnityEngine;

/// <summary>
/// A nanotool ability the fabricator can print.
/// </summary>
public class ScriptableAbility : ScriptableObject
{
}
