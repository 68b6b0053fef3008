using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// A clothing category of the player character; its default item is what the category shows
    /// when nothing else is chosen.
    /// </summary>
    [CreateAssetMenu(fileName = "ItemClothingCosmetic", menuName = "SYSALIN/Cosmetics/Clothing Category")]
    public class ItemClothingCosmetic : SelfReferencingScriptableObject, IUnlockableDataContainer
    {
        [SerializeField] public ScriptableObject defaultItem;

        public IUnlockableDataContainer.EUnlockCategory Category => IUnlockableDataContainer.EUnlockCategory.Cosmetic;

        public IResourceAsset GetDefaultAsset()
        {
            return defaultItem as IResourceAsset;
        }
    }
}
