namespace SYSALIN.Ship.Modules.PayloadLauncher
{
    /// <summary>
    /// PayloadLauncherModule fired on request, as the ship's payload launch system does.
    /// </summary>
    public partial class PayloadLauncherModule
    {
        /// <summary>
        /// Launches the active loader's payload; false when that loader holds none.
        /// </summary>
        public bool TryFire()
        {
            if (Loaders == null || Loaders.Count == 0 || !Loaders[0].IsLoaded())
                return false;

            Loaders[0].LaunchPayload();
            return true;
        }
    }
}
