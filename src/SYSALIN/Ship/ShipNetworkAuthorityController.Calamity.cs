namespace SYSALIN.Ship
{
    public static partial class ShipNetworkAuthorityController
    {
        /// <summary>
        /// The ship's calamity ambience, registered by the controller itself while it exists.
        /// </summary>
        public static SYSALIN.Client.Audio.CalamityAmbienceController CalamityAmbienceController;
    }
}
