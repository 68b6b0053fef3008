using UnityEngine;

/// <summary>
/// A blueprint the fabricator can print: what it costs in alloy, how long printing takes, its
/// kind ("Crate" for inscribable crates) and whether the recycler takes it back.
/// </summary>
[CreateAssetMenu(fileName = "Fabricateable", menuName = "SYSALIN/Fabricator/Fabricateable")]
public class Fabricateable : SelfReferencingScriptableObject
{
    public int Cost;

    /// <summary>
    /// Seconds one print takes.
    /// </summary>
    public float FabricationSpeed = 1f;

    public string Type;

    public bool AllowedInRecycling = true;

    public GUIDUnion AssetGUID => assetGuid;
}
