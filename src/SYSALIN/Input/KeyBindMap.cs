/*
 * Groups a settings control group's key binds under a label.
 */
namespace SYSALIN.Input
{
    public class KeyBindMap
    {
        public SettingsControlList.Group src;
        public string label;
        public System.Collections.Generic.List<KeyBind> keybindList;
    }
}
