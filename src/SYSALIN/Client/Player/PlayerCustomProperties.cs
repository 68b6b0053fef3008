using Photon.Pun;
using ResourceAssets;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// The local player's customisation as their Photon custom properties carry it, under the
    /// keys below; each value is the cosmetic's id.
    /// </summary>
    public class PlayerCustomProperties
    {
        public const string PROP_EQUIPPED_JETPACK = "equippedJetpack";
        public const string PROP_EQUIPPED_COLOR = "equippedColor";
        public const string PROP_EQUIPPED_TRAILS = "equippedTrails";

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

                return value is GUIDUnion guid ? guid : new GUIDUnion(value.ToString());
            }
        }
    }
}
