using ResourceAssets;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// The cosmetic assets the local player's character wears.
    /// </summary>
    public class CharacterControllerAssets
    {
        /// <summary>
        /// The jetpack the player has equipped, looked up from their customisation; null when none
        /// is equipped or the asset is not loaded.
        /// </summary>
        public PlayerJetpackDef GetActiveJetpackAsset()
        {
            GUIDUnion jetpack = BetterPlayerControl.MyPlayer.CustomProperties.Customization.Jetpack;
            return jetpack ? GUIDUnion.GetAssetFromGUID(jetpack) as PlayerJetpackDef : null;
        }
    }
}
