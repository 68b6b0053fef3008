namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The manager of the local side of the client, which hands out the local player's object.
        /// </summary>
        public static LocalPlayerManager Manager => LocalPlayerManager.Instance;
    }
}
