namespace SYSALIN.Game
{
    /// <summary>
    /// The platform session the game runs in, and the site it is placed at.
    /// </summary>
    public static class SDKManager
    {
        /// <summary>
        /// A placement of the game world: how far its local units reach.
        /// </summary>
        public class Site
        {
            public float LocalWorldOffset = 1f;
        }

        /// <summary>
        /// The running session; the game runs at the local site until another is placed.
        /// </summary>
        public class SDKSession
        {
            public Site site = new Site();
        }

        public static readonly SDKSession Session = new SDKSession();
    }
}
