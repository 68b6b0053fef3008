using SYSALIN.Input;

namespace Gameplay.Chat
{
    /// <summary>
    /// The game's settings as the chat reads them: the input settings (the chat's action map) and
    /// the player's preferences. Both are kept as set; PlayerPreferences starts with the defaults.
    /// </summary>
    public static class Settings
    {
        public static GameInputSettings InputSettings { get; set; } = new GameInputSettings();

        public static PlayerPreferences PlayerPreferences { get; set; } = new PlayerPreferences();
    }

    /// <summary>
    /// The input settings: the action maps of the game's input contexts.
    /// </summary>
    public class GameInputSettings
    {
        public GameActionMaps ActionMaps = new GameActionMaps();
    }

    /// <summary>
    /// The action references of each input context; Chat is the chat's (open, enter, cancel).
    /// </summary>
    public class GameActionMaps
    {
        public InputActionReferences Chat;
    }

    /// <summary>
    /// The player's preferences; a change is announced through PlayerPreferencesEvents under
    /// Events.Notify.
    /// </summary>
    public class PlayerPreferences
    {
        /// <summary>
        /// The keys the preferences' events are raised under.
        /// </summary>
        public static class Events
        {
            public const string Notify = nameof(Notify);
        }

        public UISettings UISettings = new UISettings();

        /// <summary>
        /// Tells the listeners that the preferences changed.
        /// </summary>
        public void NotifyChanged()
        {
            PlayerPreferencesEvents.PreferencesChanged.Invoke(Events.Notify);
        }
    }

    /// <summary>
    /// The events of the player's preferences.
    /// </summary>
    public static class PlayerPreferencesEvents
    {
        public static readonly KeyedEvent PreferencesChanged = new KeyedEvent();
    }

    /// <summary>
    /// The user interface preferences the chat reads.
    /// </summary>
    public class UISettings
    {
        /// <summary>
        /// Whether the UI is kept from scaling with reduced aspect ratios; while Disabled the chat
        /// keeps its own aspect driver.
        /// </summary>
        public PreferenceValue<EUISetting> ReduceAspectRatioScaling = new PreferenceValue<EUISetting>(EUISetting.Disabled);

        /// <summary>
        /// Whether gamepad text entry shows the on-screen keyboard's placeholders.
        /// </summary>
        public PreferenceValue<bool> GamepadKeyboardPlaceholders = new PreferenceValue<bool>(false);
    }

    /// <summary>
    /// An on or off UI preference.
    /// </summary>
    public enum EUISetting
    {
        Disabled,
        Enabled
    }

    /// <summary>
    /// One preference value.
    /// </summary>
    public class PreferenceValue<T>
    {
        public T Value;

        public PreferenceValue(T value)
        {
            Value = value;
        }
    }
}
