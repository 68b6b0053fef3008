namespace Opsive.UltimateCharacterController.Character.Abilities
{
    public partial class SpeedChangeToggle
    {
        /// <summary>
        /// The option that makes the speed change a toggle rather than a hold.
        /// </summary>
        public const string TOGGLE_RUN_OPTION = "ToggleRun";

        /// <summary>
        /// Switching the toggle option off while running stops the run, so a run started as a
        /// toggle does not stay on once toggling is no longer wanted.
        /// </summary>
        public void OnOptionChanged(string option, bool enabled)
        {
            if (option == TOGGLE_RUN_OPTION && !enabled && _isActive)
            {
                StopRunning();
            }
        }
    }
}
