using UnityEngine;

/// <summary>
/// A complete firearm the fabricator can print.
/// </summary>
public class ScriptableWeapon : ScriptableObject
{
}
