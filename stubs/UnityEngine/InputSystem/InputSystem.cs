// Stand-in for the Input System package (UnityEngine.InputSystem): the device list, processor and interaction registries, settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    /// <summary>What happened to a device, as reported by <see cref="InputSystem.onDeviceChange"/>.</summary>
    public enum InputDeviceChange
    {
        Added,
        Removed,
        Disconnected,
        Reconnected,
        Enabled,
        Disabled,
        UsageChanged,
        ConfigurationChanged,
        SoftReset,
        HardReset
    }

    /// <summary>
    /// The input system's entry points. It starts with one keyboard and one mouse, all released; tests add or
    /// remove devices with <see cref="AddDevice{TDevice}"/> and <see cref="RemoveDevice"/>. Nothing polls hardware.
    /// </summary>
    public static class InputSystem
    {
        private static readonly List<InputDevice> s_Devices = new List<InputDevice>();
        private static readonly Dictionary<string, Type> s_Processors = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, Type> s_Interactions = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static bool s_Initialized;
        private static InputSettings s_Settings;

        static InputSystem()
        {
            RegisterProcessor<Processors.InvertProcessor>();
            RegisterProcessor<Processors.ScaleProcessor>();
            RegisterProcessor<Processors.ScaleVector2Processor>();
            RegisterProcessor<Processors.AxisDeadzoneProcessor>();
            RegisterProcessor<Processors.StickDeadzoneProcessor>();
            RegisterInteraction<Interactions.HoldInteraction>();
            RegisterInteraction<Interactions.TapInteraction>();
            RegisterInteraction<Interactions.PressInteraction>();
            Engine.Resetting += ResetDevices;
        }

        /// <summary>Engine.Reset: back to one released keyboard and mouse, default settings.</summary>
        private static void ResetDevices()
        {
            foreach (var device in s_Devices.ToArray())
            {
                device.OnRemoved();
            }
            s_Devices.Clear();
            Keyboard.current = null;
            Mouse.current = null;
            Pointer.current = null;
            Gamepad.current = null;
            Joystick.current = null;
            Touchscreen.current = null;
            s_Settings = null;
            s_Initialized = false;
        }

        public static event Action<InputDevice, InputDeviceChange> onDeviceChange;

        /// <summary>Actions and maps that were enabled, disabled, started, performed or canceled.</summary>
        public static event Action<object, InputActionChange> onActionChange;

        /// <summary>Runs before and after each <see cref="Update"/>.</summary>
        public static event Action onBeforeUpdate;
        public static event Action onAfterUpdate;

        public static Version version => new Version(1, 7, 0);

        public static float pollingFrequency { get; set; } = 60f;

        public static InputSettings settings
        {
            get
            {
                if (s_Settings == null)
                {
                    s_Settings = ScriptableObject.CreateInstance<InputSettings>();
                }
                return s_Settings;
            }
            set => s_Settings = value ?? throw new ArgumentNullException(nameof(value));
        }

        public static ReadOnlyArray<InputDevice> devices
        {
            get
            {
                EnsureInitialized();
                return new ReadOnlyArray<InputDevice>(s_Devices.ToArray());
            }
        }

        internal static void EnsureInitialized()
        {
            if (s_Initialized)
            {
                return;
            }
            s_Initialized = true;
            AddDevice<Keyboard>();
            AddDevice<Mouse>();
        }

        internal static bool ContainsDevice(InputDevice device) => s_Devices.Contains(device);

        internal static ReadOnlyArray<TDevice> DevicesOfType<TDevice>() where TDevice : InputDevice
        {
            EnsureInitialized();
            return new ReadOnlyArray<TDevice>(s_Devices.OfType<TDevice>().ToArray());
        }

        public static TDevice AddDevice<TDevice>(string name = null) where TDevice : InputDevice, new()
        {
            var device = new TDevice();
            if (!string.IsNullOrEmpty(name))
            {
                device.m_Name = name;
            }
            AddDevice(device);
            return device;
        }

        public static void AddDevice(InputDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }
            EnsureInitialized();
            if (s_Devices.Contains(device))
            {
                return;
            }
            s_Devices.Add(device);
            device.MakeCurrent();
            onDeviceChange?.Invoke(device, InputDeviceChange.Added);
        }

        public static void RemoveDevice(InputDevice device)
        {
            if (device == null || !s_Devices.Remove(device))
            {
                return;
            }
            device.OnRemoved();
            onDeviceChange?.Invoke(device, InputDeviceChange.Removed);
        }

        public static void EnableDevice(InputDevice device)
        {
            device.enabled = true;
            onDeviceChange?.Invoke(device, InputDeviceChange.Enabled);
        }

        /// <summary>
        /// In this stub, keepSendingEvents is ignored and the device is only flagged disabled,
        /// whereas the package, when it is true, disables the device but keeps events from it
        /// flowing.
        /// </summary>
        public static void DisableDevice(InputDevice device, bool keepSendingEvents = false)
        {
            device.enabled = false;
            onDeviceChange?.Invoke(device, InputDeviceChange.Disabled);
        }

        public static TDevice GetDevice<TDevice>() where TDevice : InputDevice
        {
            EnsureInitialized();
            TDevice best = null;
            foreach (var device in s_Devices)
            {
                if (device is TDevice typed && (best == null || typed.lastUpdateTime > best.lastUpdateTime))
                {
                    best = typed;
                }
            }
            return best;
        }

        public static InputDevice GetDevice(string nameOrLayout)
        {
            EnsureInitialized();
            return s_Devices.FirstOrDefault(d => string.Equals(d.name, nameOrLayout, StringComparison.OrdinalIgnoreCase))
                ?? s_Devices.FirstOrDefault(d => string.Equals(d.layout, nameOrLayout, StringComparison.OrdinalIgnoreCase));
        }

        public static InputDevice GetDeviceById(int deviceId)
        {
            EnsureInitialized();
            return s_Devices.FirstOrDefault(d => d.deviceId == deviceId);
        }

        /// <summary>Runs the update callbacks; no devices are polled.</summary>
        public static void Update()
        {
            // Only the two callbacks run here, unlike the package's Update, which processes the
            // queued input events between them.
            onBeforeUpdate?.Invoke();
            onAfterUpdate?.Invoke();
        }

        public static void RegisterProcessor<T>(string name = null) => RegisterProcessor(typeof(T), name);

        public static void RegisterProcessor(Type type, string name = null)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            s_Processors[TrimSuffix(name ?? type.Name, "Processor")] = type;
        }

        /// <summary>The processor type registered under <paramref name="name"/>, or null.</summary>
        public static Type TryGetProcessor(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return s_Processors.TryGetValue(name, out var type) || s_Processors.TryGetValue(TrimSuffix(name, "Processor"), out type) ? type : null;
        }

        public static void RegisterInteraction<T>(string name = null) => RegisterInteraction(typeof(T), name);

        public static void RegisterInteraction(Type type, string name = null)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            s_Interactions[TrimSuffix(name ?? type.Name, "Interaction")] = type;
        }

        public static Type TryGetInteraction(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return s_Interactions.TryGetValue(name, out var type) || s_Interactions.TryGetValue(TrimSuffix(name, "Interaction"), out type) ? type : null;
        }

        public static IEnumerable<string> ListProcessors() => s_Processors.Keys;

        public static IEnumerable<string> ListInteractions() => s_Interactions.Keys;

        private static string TrimSuffix(string name, string suffix)
        {
            return name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) && name.Length > suffix.Length
                ? name.Substring(0, name.Length - suffix.Length)
                : name;
        }

        internal static void NotifyActionChange(object actionOrMap, InputActionChange change) => onActionChange?.Invoke(actionOrMap, change);

        /// <summary>
        /// Runs a processor list such as "invert;scale(factor=2)" on a value: each name must be registered
        /// (<see cref="RegisterProcessor{T}"/>); its parameters are set on the processor's public fields.
        /// </summary>
        internal static object ApplyProcessors(string processors, object value, InputControl control)
        {
            if (string.IsNullOrWhiteSpace(processors) || value == null)
            {
                return value;
            }
            foreach (var entry in processors.Split(new[] { InputBinding.Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                var text = entry.Trim();
                var open = text.IndexOf('(');
                var processorName = open < 0 ? text : text.Substring(0, open);
                var type = TryGetProcessor(processorName);
                if (type == null)
                {
                    continue;
                }
                var processor = (InputProcessor)Activator.CreateInstance(type);
                if (open >= 0)
                {
                    var parameters = text.Substring(open + 1).TrimEnd(')');
                    foreach (var parameter in parameters.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var pair = parameter.Split('=');
                        var field = type.GetField(pair[0].Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (field != null && pair.Length == 2)
                        {
                            var raw = pair[1].Trim();
                            object parsed = field.FieldType.IsEnum
                                ? Enum.Parse(field.FieldType, raw, true)
                                : Convert.ChangeType(raw, field.FieldType, CultureInfo.InvariantCulture);
                            field.SetValue(processor, parsed);
                        }
                    }
                }
                value = processor.ProcessAsObject(value, control);
            }
            return value;
        }
    }

    /// <summary>The input system's settings; values are kept, nothing else reads them.</summary>
    public class InputSettings : ScriptableObject
    {
        public enum UpdateMode
        {
            ProcessEventsInDynamicUpdate = 1,
            ProcessEventsInFixedUpdate,
            ProcessEventsManually
        }

        public enum BackgroundBehavior
        {
            ResetAndDisableNonBackgroundDevices = 0,
            ResetAndDisableAllDevices = 1,
            IgnoreFocus = 2
        }

        public UpdateMode updateMode { get; set; } = UpdateMode.ProcessEventsInDynamicUpdate;
        public BackgroundBehavior backgroundBehavior { get; set; }
        public bool compensateForScreenOrientation { get; set; } = true;
        public float defaultDeadzoneMin { get; set; } = 0.125f;
        public float defaultDeadzoneMax { get; set; } = 0.925f;
        public float defaultButtonPressPoint { get; set; } = 0.5f;
        public float buttonReleaseThreshold { get; set; } = 0.75f;
        public float defaultTapTime { get; set; } = 0.2f;
        public float defaultSlowTapTime { get; set; } = 0.5f;
        public float defaultHoldTime { get; set; } = 0.4f;
        public float tapRadius { get; set; } = 5f;
        public float multiTapDelayTime { get; set; } = 0.75f;
        public int maxEventBytesPerUpdate { get; set; } = 5 * 1024 * 1024;
        public int maxQueuedEventsPerUpdate { get; set; } = 1000;
        public ReadOnlyArray<string> supportedDevices { get; set; } = new ReadOnlyArray<string>(Array.Empty<string>());
    }

    /// <summary>A processor applied to values of one type; the project's own processors derive from <see cref="InputProcessor{TValue}"/>.</summary>
    public abstract class InputProcessor
    {
        public abstract object ProcessAsObject(object value, InputControl control);

        public virtual void Process(IntPtr buffer, int bufferSize, InputControl control)
        {
        }
    }

    /// <summary>A processor of <typeparamref name="TValue"/> values.</summary>
    public abstract class InputProcessor<TValue> : InputProcessor where TValue : struct
    {
        public abstract TValue Process(TValue value, InputControl control);

        public override object ProcessAsObject(object value, InputControl control)
        {
            if (value == null)
            {
                return null;
            }
            return Process(InputValueConversion.Convert<TValue>(value), control);
        }
    }

    /// <summary>Control paths such as "&lt;Keyboard&gt;/space" and their display text.</summary>
    public static class InputControlPath
    {
        public const string Wildcard = "*";
        public const string DoubleWildcard = "**";
        public const char Separator = '/';

        [Flags]
        public enum HumanReadableStringOptions
        {
            None = 0,
            OmitDevice = 1 << 1,
            UseShortNames = 1 << 2
        }

        public static string ToHumanReadableString(string path, HumanReadableStringOptions options = HumanReadableStringOptions.None, InputControl control = null)
        {
            return ToHumanReadableString(path, out _, out _, options, control);
        }

        /// <summary>
        /// Words a path from its own parts: "&lt;Keyboard&gt;/leftShift" reads "Left Shift [Keyboard]"
        /// (device omitted with <see cref="HumanReadableStringOptions.OmitDevice"/>). No layout database is consulted.
        /// </summary>
        public static string ToHumanReadableString(string path, out string deviceLayoutName, out string controlPath,
            HumanReadableStringOptions options = HumanReadableStringOptions.None, InputControl control = null)
        {
            deviceLayoutName = null;
            controlPath = null;
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            var parts = path.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return string.Empty;
            }
            var device = parts[0];
            var usageIndex = device.IndexOf('{');
            if (usageIndex > 0)
            {
                device = device.Substring(0, usageIndex);
            }
            deviceLayoutName = device.Trim('<', '>');
            controlPath = string.Join(Separator.ToString(), parts.Skip(1));
            var words = parts.Skip(1).Select(Words).ToArray();
            var text = words.Length > 0 ? string.Join(" ", words) : Words(deviceLayoutName);
            if ((options & HumanReadableStringOptions.OmitDevice) == 0 && words.Length > 0)
            {
                text += $" [{Words(deviceLayoutName)}]";
            }
            return text;
        }

        private static string Words(string part)
        {
            part = part.Trim('<', '>', '{', '}', '#', '(', ')');
            var result = new System.Text.StringBuilder();
            for (var i = 0; i < part.Length; ++i)
            {
                var c = part[i];
                if (i == 0)
                {
                    result.Append(char.ToUpperInvariant(c));
                    continue;
                }
                if (char.IsUpper(c) && !char.IsUpper(part[i - 1]) || char.IsDigit(c) && !char.IsDigit(part[i - 1]))
                {
                    result.Append(' ');
                }
                result.Append(c);
            }
            return result.ToString();
        }

        public static string TryGetDeviceLayout(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            var first = path.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
            if (first == null || !first.StartsWith("<"))
            {
                return null;
            }
            var end = first.IndexOf('>');
            return end > 0 ? first.Substring(1, end - 1) : null;
        }

        /// <summary>
        /// This stub always gives null, unlike the package, which returns the layout of the control
        /// that the path names.
        /// </summary>
        public static string TryGetControlLayout(string path) => null;

        public static string Combine(InputControl parent, string path) => parent == null ? path : parent.path + Separator + path.TrimStart(Separator);

        /// <summary>True when <paramref name="control"/> is at <paramref name="expected"/> ("&lt;Layout&gt;/child" or "/DeviceName/child", * matching any part).</summary>
        public static bool Matches(string expected, InputControl control)
        {
            if (string.IsNullOrEmpty(expected) || control == null)
            {
                return false;
            }
            var expectedParts = expected.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
            var chain = new List<InputControl>();
            for (var current = control; current != null; current = current.parent)
            {
                chain.Insert(0, current);
            }
            if (expectedParts.Length != chain.Count)
            {
                return false;
            }
            for (var i = 0; i < chain.Count; ++i)
            {
                if (!PartMatches(expectedParts[i], chain[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool PartMatches(string part, InputControl control)
        {
            if (part == Wildcard)
            {
                return true;
            }
            var brace = part.IndexOf('{');
            if (brace >= 0)
            {
                part = part.Substring(0, brace);
                if (part.Length == 0)
                {
                    return true;
                }
            }
            if (part.StartsWith("<"))
            {
                var layout = part.Trim('<', '>');
                for (var type = control.GetType(); type != null && type != typeof(object); type = type.BaseType)
                {
                    if (string.Equals(type.Name, layout, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
                return string.Equals(control.layout, layout, StringComparison.OrdinalIgnoreCase);
            }
            return string.Equals(control.name, part, StringComparison.OrdinalIgnoreCase)
                || control.aliases.Any(a => string.Equals(a, part, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// This stub ignores indexInPath and matches the whole path against this control and then
        /// each descendant, returning the first match in that order, whereas the package starts
        /// reading the path at that index.
        /// </summary>
        public static InputControl TryFindControl(InputControl control, string path, int indexInPath = 0)
        {
            if (control == null || string.IsNullOrEmpty(path))
            {
                return null;
            }
            foreach (var candidate in new[] { control }.Concat(control.Descendants()))
            {
                if (Matches(path, candidate))
                {
                    return candidate;
                }
            }
            return null;
        }

        public static InputControl[] TryFindControls(InputControl control, string path)
        {
            if (control == null || string.IsNullOrEmpty(path))
            {
                return Array.Empty<InputControl>();
            }
            return new[] { control }.Concat(control.Descendants()).Where(c => Matches(path, c)).ToArray();
        }
    }
}
