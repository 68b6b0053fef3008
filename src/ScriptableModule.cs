using UnityEngine;

/// <summary>
/// A ship module the fabricator can print; MinimumInstallPoints is what installing it takes.
/// </summary>
public class ScriptableModule : ScriptableObject
{
    public int MinimumInstallPoints;
}
