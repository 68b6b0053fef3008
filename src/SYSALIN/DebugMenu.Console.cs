using IngameDebugConsole;

namespace SYSALIN
{
    public partial class DebugMenu
    {
        /// <summary>
        /// Shows the in-game console when it is hidden and hides it when it is shown.
        /// </summary>
        public void ToggleDebugConsole()
        {
            DebugLogManager console = DebugLogManager.Instance;
            if (console != null)
            {
                console.SetUIEnabled(!console.IsUIEnabled);
            }
        }
    }
}
