using UnityEngine;

/// <summary>
/// A weapon reticle the fabricator can print.
/// </summary>
public class ScriptableReticle : ScriptableObject
{
}
