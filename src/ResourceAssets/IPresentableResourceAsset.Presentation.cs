using UnityEngine;

namespace ResourceAssets
{
    public partial interface IPresentableResourceAsset
    {
        GUIDUnion GUID => AssetGuid;

        /// <summary>
        /// How the asset is unlocked: its own when it is unlockable, else one that needs no unlock.
        /// </summary>
        UnlockableBehaviour UnlockableBehaviour => (this as IUnlockable)?.UnlockableBehaviour ?? new UnlockableBehaviour();

        /// <summary>
        /// The icon its context info shows.
        /// </summary>
        PresentableIcon Icon => new PresentableIcon(ContextInfo?.Icon);

        /// <summary>
        /// The name players read: the context header, else the asset's name.
        /// </summary>
        string GetItemName()
        {
            string header = ContextInfo?.HeaderText;
            if (!string.IsNullOrEmpty(header))
                return header;
            return Asset != null ? Asset.name : string.Empty;
        }
    }

    /// <summary>
    /// An asset's icon as the item lists read it.
    /// </summary>
    public readonly struct PresentableIcon
    {
        private readonly Sprite _sprite;

        public PresentableIcon(Sprite sprite)
        {
            _sprite = sprite;
        }

        public Sprite Get() => _sprite;
    }
}
