namespace SYSALIN.Client.Player
{
    public static partial class BetterPlayerControl
    {
        public partial class PlayerControl
        {
            /// <summary>
            /// The local player's customisation as their network properties carry it.
            /// </summary>
            public readonly PlayerCustomProperties CustomProperties = new PlayerCustomProperties();

            /// <summary>
            /// The local player's character: its loadout terminal close-ups and its assets.
            /// </summary>
            public readonly PlayerCharacterControls _characterController = new PlayerCharacterControls();
        }
    }
}
