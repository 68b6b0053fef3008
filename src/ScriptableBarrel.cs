using UnityEngine;

/// <summary>
/// A weapon barrel the fabricator can print.
/// </summary>
public class ScriptableBarrel : ScriptableObject
{
}
