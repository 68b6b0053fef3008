/*
 * Describes a craftable reward item that points at a crafting definition through CraftItemRef and
 * can replace that definition's crafting rules with its own.
 */
using System;
using ResourceAssets;
using UnityEngine;
using Code.Utilities.Attributes;

[Serializable]
public class CraftableItem : ICraftableResourceAsset, IPresentableResourceAsset, IResourceAsset
{
    [CraftableItemPicker]
    public CraftableItemRef CraftItemRef;

    [BoolToggleButtons("True", "False")] [SerializeField]
    public bool overrideCraftingRules;
    
    [SerializeField]
    public CraftingRules customCraftingRules;

    
    
    public PurchasableItemSubCategory Category { get; } = PurchasableItemSubCategory.Craftable;
    /// <summary>
    /// When overrideCraftingRules is true, customCraftingRules is returned; otherwise the rules are
    /// read from the referenced definition, so CraftItemRef must resolve.
    /// </summary>
    public CraftingRules CraftingRules => overrideCraftingRules ? customCraftingRules : CraftItemRef.Def.CraftingRules;
    public bool DisplayAsFirstItem => false;
    public IResourceAssetContextInfo ContextInfo { get; set; }
    /// <summary>
    /// No Unity object or GUID is attached: Asset is null and AssetGuid is the default value.
    /// </summary>
    public UnityEngine.Object Asset => null;
    public GUIDUnion AssetGuid => default;
    
}
