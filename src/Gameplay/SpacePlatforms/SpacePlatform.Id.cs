namespace Gameplay.SpacePlatforms
{
    public partial class SpacePlatform
    {
        /// <summary>
        /// The platform's id as the clients share it: its network id.
        /// </summary>
        public int SpacePlatformId => PlatformNetworkId;
    }
}
