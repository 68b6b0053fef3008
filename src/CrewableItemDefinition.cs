using UnityEngine;

/// <summary>
/// The definition of an item the crew can print at a fabricator.
/// </summary>
public class CrewableItemDefinition : ScriptableObject
{
    [SerializeField] public GUIDUnion assetGuid;
    /// <summary>
    /// Whether the fabricator may recycle (destroy) an item of this kind.
    /// </summary>
    public bool canDestroy = true;
    /// <summary>
    /// The picture the HUD shows for an item of this kind.
    /// </summary>
    [SerializeField] public Sprite Icon;

    public GUIDUnion Guid => assetGuid;
}
