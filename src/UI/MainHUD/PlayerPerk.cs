using ExitGames.Client.Photon;

namespace SYSALIN.Client.PlayerData
{
    /// <summary>
    /// One perk or cosmetic of a player as its player properties send it in JSON: the catalog
    /// item (by number or by text), its level, its tint and the player's property table.
    /// </summary>
    public class PlayerPerk
    {
        /// <summary>
        /// The catalog item's id as a number; 0 when the item is named by text.
        /// </summary>
        public long catalogItemID;

        /// <summary>
        /// The catalog id of the training item the perk came with; 0 for none.
        /// </summary>
        public long trainingCatalogItemID;

        /// <summary>
        /// The catalog item's id as text, for items that have no number.
        /// </summary>
        public string stringCatalogItemID;

        /// <summary>
        /// The level the perk is held at.
        /// </summary>
        public int level;

        /// <summary>
        /// The cosmetic's third tint as hex text.
        /// </summary>
        public string tertiaryTint;

        /// <summary>
        /// The player property table the perk was sent with, read again for the role, the
        /// projection and its colour.
        /// </summary>
        public Hashtable tryParse;

        /// <summary>
        /// The catalog item's id: its number when it has one, else its text.
        /// </summary>
        public GUIDUnion CatalogId => catalogItemID != 0 ? new GUIDUnion(catalogItemID) : new GUIDUnion(stringCatalogItemID);

        /// <summary>
        /// The registered asset the catalog id names; null when none is registered.
        /// </summary>
        public UnityEngine.Object ToCatalogItem()
        {
            CatalogId.Get(out UnityEngine.Object item);
            return item;
        }
    }
}
