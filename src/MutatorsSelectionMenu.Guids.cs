using ResourceAssets;
using UnityEngine.UIElements;

public partial class MutatorsSelectionMenu
{
    public bool IsForcedByQuest(string guid) => IsForcedByQuest(new GUIDUnion(guid));

    public bool IsAvailableInQuest(string guid) => IsAvailableInQuest(new GUIDUnion(guid));

    /// <summary>
    /// MakeMutatorEntry for a mutator given by its GUID text.
    /// </summary>
    public Toggle MakeMutatorEntry(VisualElement parent, string guid, IResourceAssetContextInfo info, bool mainTooltip = false)
    {
        return MakeMutatorEntry(parent, new GUIDUnion(guid), info, mainTooltip);
    }
}
