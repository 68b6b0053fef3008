/*
 * Shop categories in two levels. Each parent category takes the upper four bits of a byte, and
 * each sub-category adds a small index in the lower four bits. Masking a sub-category with 0xF0
 * therefore gives the value of its parent.
 */
namespace ResourceAssets
{
    public enum PurchasableItemParentCategory : byte
    {
        AnimusCrates = 1 << 4,
        Resources = 1 << 5,
        Mods = 3 << 4,
        Special = 1 << 6,
        /// <summary>
        /// The fabricator's crafting shop, whose sub-categories carry plain names.
        /// </summary>
        Crafting = 5 << 4,
    }
    
    /// <summary>
    /// Unselected is zero, the default; for example, Resources_Materials is 35, which is 32 for
    /// Resources plus 3.
    /// </summary>
    public enum PurchasableItemSubCategory : byte
    {
        Unselected = 0,

        AnimusCrates_Offensive = 17,
        AnimusCrates_Defensive = 18,
        AnimusCrates_Tactical = 19,
        AnimusCrates_Utility = 20,

        Resources_Ammo = 33,
        Resources_Support = 34,
        Resources_Materials = 35,

        Mods_Offensive = 49,
        Mods_Relic = 50,
        
        Special_Quest = 65,
        Special_Unique = 66,

        /// <summary>
        /// Values 81 to 94 sit under Crafting, which is 80.
        /// </summary>
        Data = 81,
        Components = 82,
        Shell = 83,
        Armour = 84,
        WeaponComponents = 85,
        SpacecraftComponents = 86,
        Firearms = 87,
        ToolGadgets = 88,
        Nanotools = 89,
        Gel = 90,
        Currency = 91,
        Cosmetic = 92,
        Blueprint = 93,
        Craftable = 94,
    }

}
