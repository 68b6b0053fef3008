using Photon.Pun;
using ResourceAssets;
using SYSALIN.Network;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// The local player's customisation as their Photon custom properties carry it, under the
    /// keys below: the colour and trails under the names the jetpack visuals read, each value the
    /// cosmetic's id (as text, or as the number those visuals read).
    /// </summary>
    public class PlayerCustomProperties
    {
        public const string PROP_EQUIPPED_JETPACK = "equippedJetpack";
        public const string PROP_EQUIPPED_COLOR = PropertyNames.PLAYER_COLOR_SCHEME_PRIMARY;
        public const string PROP_EQUIPPED_TRAILS = PropertyNames.TRAIL_GUID;

        public JetpackCustomization Customization { get; } = new JetpackCustomization();

        /// <summary>
        /// The equipped jetpack, its colour scheme and its trails; each is unassigned while the
        /// player has set none.
        /// </summary>
        public class JetpackCustomization
        {
            public GUIDUnion Jetpack => Read(PROP_EQUIPPED_JETPACK);
            public GUIDUnion Color => Read(PROP_EQUIPPED_COLOR);
            public GUIDUnion Trails => Read(PROP_EQUIPPED_TRAILS);

            private static GUIDUnion Read(string key)
            {
                var player = PhotonNetwork.LocalPlayer;
                if (player?.CustomProperties == null || !player.CustomProperties.TryGetValue(key, out object value) || value == null)
                {
                    return GUIDUnion.Empty;
                }

                switch (value)
                {
                    case GUIDUnion guid:
                        return guid;
                    case decimal number:
                        return new GUIDUnion((GUIDUnion.GUIDType)number);
                    case long number:
                        return new GUIDUnion(number);
                    default:
                        return new GUIDUnion(value.ToString());
                }
            }
        }
    }
}
