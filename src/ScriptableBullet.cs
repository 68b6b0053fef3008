using UnityEngine;

/// <summary>
/// A weapon bullet the fabricator can print.
/// </summary>
public class ScriptableBullet : ScriptableObject
{
}
