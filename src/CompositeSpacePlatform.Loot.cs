using UnityEngine;

/// <summary>
/// Whether the platform is destroyed when it dies (its loot areas trace it).
/// </summary>
public partial class CompositeSpacePlatform
{
    [SerializeField]
    public bool shouldDestroyOnDeath;
}
