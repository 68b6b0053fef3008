/*
 * A projection color cosmetic asset; ColorUsage(false, true) hides alpha and allows HDR color
 * values.
 */
using UnityEngine;
using Opsive.Shared.Inventory;
using ResourceAssets;

[CreateAssetMenu(fileName = "ProjectionColor_", menuName = "SYSALIN/Cosmetics/Projection Color")]
public partial class ProjectionColorCosmetic : SelfReferencingScriptableObject
{
    [ColorUsage(false, true)]
    public Color color;
}
