using UnityEngine.Localization;

namespace UI.Settings
{
    /// <summary>
    /// A setting whose choices are shown in the player's language: the settings panel hands it the
    /// current locale while it is open, and null when it closes.
    /// </summary>
    public abstract class GameSettingsObject : ISetting
    {
        public Locale Locale { get; set; }

        public string cachedTooltipKey { get; set; }

        public abstract void ResetToDefault();

        public abstract void CreateMemento();

        public abstract void RevertValue();

        public abstract bool HasChanges();

        public abstract bool IsEqualTo(ISetting otherSetting);

        public abstract void CopyFrom(ISetting otherSetting, bool onlyValues = true);

        public virtual (bool valid, string message) Validate()
        {
            return (true, null);
        }
    }
}
