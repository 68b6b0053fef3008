using ResourceAssets;

namespace SYSALIN.Client.Player
{
    public partial class PlayerCharacterCustomization
    {
        /// <summary>
        /// The id under which a loaded container lists this character; Empty if none.
        /// </summary>
        public GUIDUnion GUIDUnion => ResourceAssetContainerBase.FindGuid(gameObject);
    }
}
