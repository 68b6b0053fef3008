using SYSALIN.Ship.Modules.PayloadLauncher;

namespace UI.PilotHUD
{
    /// <summary>
    /// A launcher element in the displayer's list: its place in the launcher list and the
    /// launcher module whose payload it shows.
    /// </summary>
    public partial class LauncherVE
    {
        /// <summary>
        /// Position of the launcher in the list the displayer was given.
        /// </summary>
        public int index;
        public LaunchersDisplayer _displayer;
        public PayloadLauncherModule _launcher;

        public void Init(int launcherIndex, LaunchersDisplayer displayer)
        {
            index = launcherIndex;
            _displayer = displayer;
            Init(null);
        }

        /// <summary>
        /// Shows the module's active payload.
        /// </summary>
        public void SetLauncherModule(PayloadLauncherModule launcher)
        {
            _launcher = launcher;
            SetPayload(launcher == null ? null : launcher.ActivePayload);
        }
    }
}
