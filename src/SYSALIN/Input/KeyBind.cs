namespace SYSALIN.Input
{
    public class KeyBind
    {
        public SettingsControlList.InputEntry src;

        public string label;
        public string key;
        public bool disableRebind;
    }
}
