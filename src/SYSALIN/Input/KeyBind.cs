namespace SYSALIN.Input
{
    public partial class KeyBind
    {
        public SettingsControlList.InputEntry src;

        public string label;
        public string key;
        public bool disableRebind;

        /// <summary>
        /// The name shown for this binding: its label, or its key when it has none.
        /// </summary>
        public string GetDisplayName()
        {
            return string.IsNullOrEmpty(label) ? key : label;
        }
    }
}
