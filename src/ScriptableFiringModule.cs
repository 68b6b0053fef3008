using UnityEngine;

/// <summary>
/// A weapon firing module the fabricator can print.
/// </summary>
public class ScriptableFiringModule : ScriptableObject
{
}
