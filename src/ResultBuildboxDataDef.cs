using System;
using ResourceAssets;

/// <summary>
/// One build box of the build box table: its id and the carryable that crafting it gives.
/// </summary>
[Serializable]
public class ResultBuildboxDataDef
{
    public GUIDUnion guid;

    public ResourceAssetRef resultCarryable = new ResourceAssetRef();
}
