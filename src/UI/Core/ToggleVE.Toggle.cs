namespace UI.Core
{
    public partial class ToggleVE
    {
        /// <summary>
        /// Switches the toggle to the other state.
        /// </summary>
        public void Toggle()
        {
            SetState(!isOn);
        }
    }
}
