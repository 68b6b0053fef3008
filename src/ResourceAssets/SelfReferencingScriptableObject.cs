using ResourceAssets;
using UnityEngine;

/// <summary>
/// A data asset that carries the id its container lists it under.
/// </summary>
public class SelfReferencingScriptableObject : ScriptableObject, ISelfReferencingResourceAsset
{
    [SerializeField] public GUIDUnion assetGuid;

    public GUIDUnion ContainerGuid
    {
        get => assetGuid;
        set => assetGuid = value;
    }

    public GUIDUnion guid => assetGuid;
}
