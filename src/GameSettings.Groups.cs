using System;
using System.Collections.Generic;

public partial class GameSettings
{
    public VolumeSettings Audio => Group<VolumeSettings>();
    public GameplaySettingsGroup Gameplay => Group<GameplaySettingsGroup>();
    public VisualSettingsGroup Visual => Group<VisualSettingsGroup>();
    public GraphicsSettingsGroup Graphics => Group<GraphicsSettingsGroup>();
    public DisplaySettingsGroup DisplaySettings => Group<DisplaySettingsGroup>();
    public ControlsSettingsGroup Controls => Group<ControlsSettingsGroup>();
    public KeyBindSettingsGroup KeyBinds => Group<KeyBindSettingsGroup>();

    /// <summary>
    /// The group of type T among Groups, added the first time it is asked for.
    /// </summary>
    private T Group<T>() where T : SettingsBase, new()
    {
        foreach (var group in Groups)
        {
            if (group is T found)
                return found;
        }
        var made = new T();
        Groups.Add(made);
        return made;
    }
}

/// <summary>The gameplay settings group.</summary>
[Serializable]
public class GameplaySettingsGroup : SettingsBase
{
    /// <summary>
    /// Applies the gameplay settings, then turns the chat's word censoring on or off as the
    /// shipped setting says.
    /// </summary>
    public override void OnApplySettings()
    {
        base.OnApplySettings();
        if (Settings.Count == 0)
            return;

        var model = new SettingsModel();
        Save(model);
        Code.Utilities.WordFiltering.CensorActive = model.WordCensoring != 0;
    }
}

/// <summary>The visual settings group; reducedMotion slows menu transitions.</summary>
[Serializable]
public class VisualSettingsGroup : SettingsBase
{
    public bool reducedMotion;
}

/// <summary>The graphics quality settings group.</summary>
[Serializable]
public class GraphicsSettingsGroup : SettingsBase
{
    /// <summary>
    /// Applies every graphics setting, then tells the detail switchers that the options changed.
    /// </summary>
    public override void OnApplySettings()
    {
        base.OnApplySettings();
        Opsive.Shared.Events.EventHandler.ExecuteEvent(BehaviourTreeComponents.ClientSettings.graphicsOptionsChangedEvent);
    }
}

/// <summary>The display (screen, resolution) settings group.</summary>
[Serializable]
public class DisplaySettingsGroup : SettingsBase
{
}

/// <summary>The controls settings group, with the mouse's and the gamepad's own settings.</summary>
[Serializable]
public class ControlsSettingsGroup : SettingsBase
{
    public InputDeviceSettings mouse = new InputDeviceSettings();
    public InputDeviceSettings gamepad = new InputDeviceSettings();

    /// <summary>
    /// Applies the control settings, then hands the shipped ones on to the system settings that
    /// the input processors read and to the aim assist.
    /// </summary>
    public override void OnApplySettings()
    {
        base.OnApplySettings();
        if (Settings.Count == 0)
            return;

        var model = new SettingsModel();
        Save(model);
        var controls = (SystemSettingsData.Instance ??= new SystemSettingsData()).controlData;
        controls.invertMouse.value = model.InvertMouse != 0;
        controls.mouseSensitivityX.value = controls.mouseSensitivityY.value = model.MouseSensitivity;
        controls.invertGamepad.value = model.GamepadInvertLook != 0;
        controls.gamepadSensitivityMouseX.value = controls.gamepadSensitivityMouseY.value = model.GamepadSensitivity;
        if (UI.Settings.SettingsAimAssistConfig.Instance != null)
            UI.Settings.SettingsAimAssistConfig.Instance.AimAssistBehavior = (UI.Settings.AimAssistBehaviors)model.AimAssist;
        SystemSettingsData.NotifyChanged();
    }

    /// <summary>
    /// The settings of one input device.
    /// </summary>
    [Serializable]
    public class InputDeviceSettings
    {
        public float sensitivity = 1f;
        public bool invertY;
    }
}

/// <summary>The key bindings settings group.</summary>
[Serializable]
public class KeyBindSettingsGroup : SettingsBase
{
}
