/*
 * Defines the cosmetic asset types for armor patterns, helmets, chests, shoulders and suits. Each
 * is a SelfReferencingScriptableObject created from the SYSALIN/Cosmetics asset menu. The helmet,
 * chest, shoulder and suit types expose their meshes and materials only through explicit
 * IMeshCosmetic members. The armor pattern instead holds a texture and an optional colour
 * override, and Icon builds its sprite from that texture.
 */
using System.Collections.Generic;
using Code.Utilities.Attributes;
using Sirenix.OdinInspector;
using UnityEngine;


#region COSMETICS
#region OUTFIT
#region ARMOR PATTERN
[CreateAssetMenu(fileName = "ArmorPattern_", menuName = "SYSALIN/Cosmetics/Armor Pattern")]
public partial class ArmorPatternCosmetic : SelfReferencingScriptableObject
{
    /// <summary>
    /// Source of both the pattern and, through Icon, the asset's icon sprite.
    /// </summary>
    public Texture2D PatternTexture;
    [BoolToggleButtons("Use Custom Color", "Use Main Color")]
    public bool OverrideMainColor = false;
    public Color MainColorOverride = Color.white;

    // AutoIcon
    public static Sprite Icon(ArmorPatternCosmetic p) => AssetIcon.SpriteForTexture(p.PatternTexture);
}
#endregion
#region HELMET
[CreateAssetMenu(fileName = "HelmetCosmetic", menuName = "SYSALIN/Cosmetics/Helmet Cosmetic")]
public class HelmetCosmetic : SelfReferencingScriptableObject, IMeshCosmetic
{
    /// <summary>
    /// The prefab that shows the cosmetic, one per ship rarity.
    /// </summary>
    public GameObject[] spawnPrefab;

    public Mesh mesh;
    public Material material;
    public Material[] materials;

    /// <summary>
    /// Each access builds a new one-element list holding mesh, so callers can change the returned
    /// list without touching the asset.
    /// </summary>
    List<Mesh> IMeshCosmetic.Mesh => new() { mesh };

    Material IMeshCosmetic.Material => material;

    Material[] IMeshCosmetic.Materials => materials;

    /// <summary>
    /// Helmets are never hidden. Among these types, only the shoulder reads HiddenItem from a
    /// serialized field.
    /// </summary>
    public bool HiddenItem => false;
}
#endregion
#region CHEST
[CreateAssetMenu(fileName = "ChestCosmetic", menuName = "SYSALIN/Cosmetics/Chest Cosmetic")]
public class ChestCosmetic : SelfReferencingScriptableObject, IMeshCosmetic
{
    /// <summary>
    /// The prefab that shows the cosmetic, one per ship rarity.
    /// </summary>
    public GameObject[] spawnPrefab;

    public Mesh mesh;
    public Material material;
    public Material[] materials;

    List<Mesh> IMeshCosmetic.Mesh => new() { mesh };

    Material IMeshCosmetic.Material => material;

    Material[] IMeshCosmetic.Materials => materials;

    public bool HiddenItem => false;
}
#endregion
#region SHOULDER
[CreateAssetMenu(fileName = "ShoulderCosmetic_", menuName = "SYSALIN/Cosmetics/Shoulder Cosmetic")]
public class ShoulderCosmetic : SelfReferencingScriptableObject, IMeshCosmetic
{
    /// <summary>
    /// The prefab that shows the cosmetic, one per ship rarity.
    /// </summary>
    public GameObject[] spawnPrefab;

    public Mesh mesh;
    public Material material;
    public Material[] materials;
    /// <summary>
    /// Backs HiddenItem, which makes shoulders the only cosmetic here that can be flagged hidden
    /// per asset.
    /// </summary>
    public bool hiddenItem;

    List<Mesh> IMeshCosmetic.Mesh => new() { mesh };
    Material IMeshCosmetic.Material => material;
    Material[] IMeshCosmetic.Materials => materials;
    public bool HiddenItem => hiddenItem;
}
#endregion
#endregion
#region SUIT
[CreateAssetMenu(fileName = "PlayerSuitVariation_", menuName = "SYSALIN/Cosmetics/Suit Cosmetic")]
public class SuitCosmetic : SelfReferencingScriptableObject, IMeshCosmetic
{
    /// <summary>
    /// The prefab that shows the cosmetic, one per ship rarity.
    /// </summary>
    public GameObject[] spawnPrefab;

    public Mesh body;
    public Mesh arm;
    public Material material;
    public Material[] materials;

    /// <summary>
    /// Suits return two meshes, body then arm, so IMeshCosmetic users must not assume a single
    /// mesh.
    /// </summary>
    List<Mesh> IMeshCosmetic.Mesh => new() { body, arm };
    Material IMeshCosmetic.Material => material;
    Material[] IMeshCosmetic.Materials => materials;
    public bool HiddenItem => false;
}
#endregion
#endregion
