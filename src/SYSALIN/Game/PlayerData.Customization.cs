namespace SYSALIN.Game
{
    public partial class PlayerData
    {
        /// <summary>
        /// The local player's customization choices, the same ones the network keeps for them.
        /// </summary>
        public static global::UI.PlayerCustomization Customization => global::UI.NetworkController.PlayerData.Customization;
    }
}
