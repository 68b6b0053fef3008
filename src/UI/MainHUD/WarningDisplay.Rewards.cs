namespace UI.MainHUD
{
    public partial class WarningDisplay
    {
        /// <summary>
        /// The HUD element the warning is shown on; null until one is set.
        /// </summary>
        public HUDElement _display;

        /// <summary>
        /// A newly loaded universe starts without the last universe's warning.
        /// </summary>
        public void OnUniverseLoadComplete()
        {
            if (warning != null)
            {
                warning.Hide();
            }
        }
    }
}
