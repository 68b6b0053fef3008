namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The camera control under the local player; null while it has none.
        /// </summary>
        public CineCameraController CineCameraController => GetComponentInChildren<CineCameraController>(true);
    }
}
