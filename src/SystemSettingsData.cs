using System;

/// <summary>
/// The system settings (controls and rendering) that the input processors and render observers
/// read; Instance stays null until the settings are loaded, and the readers fall back to defaults.
/// </summary>
public class SystemSettingsData
{
    public static SystemSettingsData Instance { get; set; }

    private static event Action Changed;

    public ControlData controlData = new ControlData();
    public RenderingData renderingData = new RenderingData();

    public static void Subscribe(Action onChanged) => Changed += onChanged;

    public static void Unsubscribe(Action onChanged) => Changed -= onChanged;

    /// <summary>
    /// Tells every subscriber that a setting has changed.
    /// </summary>
    public static void NotifyChanged() => Changed?.Invoke();

    /// <summary>
    /// One stored setting value.
    /// </summary>
    public class Entry<T>
    {
        public T value;

        public Entry(T value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Mouse and gamepad settings.
    /// </summary>
    public class ControlData
    {
        public Entry<bool> invertMouse = new Entry<bool>(false);
        public Entry<float> mouseSensitivityX = new Entry<float>(1f);
        public Entry<float> mouseSensitivityY = new Entry<float>(1f);
        public Entry<bool> invertGamepad = new Entry<bool>(false);
        public Entry<float> gamepadSensitivityMouseX = new Entry<float>(1f);
        public Entry<float> gamepadSensitivityMouseY = new Entry<float>(1f);
        public Entry<float> gamepadDeadzone = new Entry<float>(0.1f);
    }

    /// <summary>
    /// Rendering settings; Quality is the index of the quality level.
    /// </summary>
    public class RenderingData
    {
        public int Quality;
    }
}
