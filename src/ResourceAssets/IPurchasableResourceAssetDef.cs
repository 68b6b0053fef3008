/*
 * An asset definition that names the shop sub-category it belongs to.
 */
namespace ResourceAssets
{
    public interface IPurchasableResourceAssetDef
    {
        public PurchasableItemSubCategory Category { get; }
    }
}
