namespace SYSALIN.Client.PlayerData
{
    /// <summary>
    /// Photon player property keys of the player's cosmetics.
    /// </summary>
    public static class PlayerCustomizationKeys
    {
        public const string SHIP_PROJECTION_COLOR = "ShipProjectionColor";
        public const string PLAYER_COLOR = "PlayerColor";
        public const string PLAYER_ARMOR_PATTERN = "PlayerArmorPattern";
    }
}
