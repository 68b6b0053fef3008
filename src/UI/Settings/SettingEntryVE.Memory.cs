namespace UI.Settings
{
    public abstract partial class SettingEntryVE
    {
        /// <summary>
        /// Binds the row to its setting again and re-reads its value.
        /// </summary>
        public void Init()
        {
            Init(setting);
            Reload();
        }

        /// <summary>
        /// Keeps the row's applied value as the setting's memento, and its tooltip as the one to
        /// put back.
        /// </summary>
        public void WriteValueToCachedMemory()
        {
            setting?.CreateMemento();
            cachedTooltipText = tooltip;
        }
    }
}
