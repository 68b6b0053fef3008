using System;
using System.Collections.Generic;

/// <summary>
/// SettingsManager's settings by id, each starting at its default choice, the HUD customisation,
/// and the event told when the settings are applied.
/// </summary>
public partial class SettingsManager
{
    private static readonly Dictionary<SettingsId, string> s_DefaultChoices = new Dictionary<SettingsId, string>
    {
        { SettingsId.Gameplay_ToggleHints, "On" }
    };

    private readonly Dictionary<SettingsId, SettingChoice> _choices = new Dictionary<SettingsId, SettingChoice>();

    private readonly CustomisationSettings _customisationSettings = new CustomisationSettings();

    /// <summary>
    /// The player's control settings.
    /// </summary>
    public static ControlSettings Settings { get; } = new ControlSettings();

    /// <summary>
    /// How the player's controls respond.
    /// </summary>
    public class ControlSettings
    {
        /// <summary>
        /// Degrees the external camera turns per unit of look input.
        /// </summary>
        public float ExternalCameraSpeed = 1f;
    }

    /// <summary>
    /// The player's HUD customisation, kept for the session.
    /// </summary>
    public CustomisationSettings GetCustomisationSettings()
    {
        return _customisationSettings;
    }

    /// <summary>
    /// Told each time the settings are applied.
    /// </summary>
    public event Action OnSettingsChanged
    {
        add => GameSettings.SettingsChanged += value;
        remove => GameSettings.SettingsChanged -= value;
    }

    /// <summary>
    /// The setting of the id; made at its default choice the first time it is asked for.
    /// </summary>
    public SettingChoice GetSetting(SettingsId id)
    {
        if (!_choices.TryGetValue(id, out var choice))
        {
            choice = new SettingChoice
            {
                Id = id,
                CurrentValueID = s_DefaultChoices.TryGetValue(id, out var value) ? value : string.Empty
            };
            _choices[id] = choice;
        }
        return choice;
    }
}
