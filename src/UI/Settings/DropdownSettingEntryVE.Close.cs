namespace UI.Settings
{
    public partial class DropdownSettingEntryVE
    {
        /// <summary>
        /// Shuts the dropdown's menu and drops its focus.
        /// </summary>
        public void Close()
        {
            pointerUpWaitSchedule?.Pause();
            DropDownOpen = false;
            dropdown?.Blur();
        }
    }
}
