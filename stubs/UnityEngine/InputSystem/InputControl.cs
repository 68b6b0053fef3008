// Stand-in for the Input System package (UnityEngine.InputSystem): controls that keep the value last set on them.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    /// <summary>A control of a device: a node in the device's control tree with a path and a value.</summary>
    public abstract class InputControl
    {
        internal string m_Name;
        internal string m_DisplayName;
        internal string m_ShortDisplayName;
        internal string m_Layout;
        internal InputDevice m_Device;
        internal InputControl m_Parent;
        internal readonly List<InputControl> m_Children = new List<InputControl>();
        internal string[] m_Usages = Array.Empty<string>();
        internal string[] m_Aliases = Array.Empty<string>();

        public string name => m_Name;

        public string displayName
        {
            get => m_DisplayName ?? m_Name;
            protected set => m_DisplayName = value;
        }

        public string shortDisplayName
        {
            get => m_ShortDisplayName;
            protected set => m_ShortDisplayName = value;
        }

        public string path => m_Parent == null ? "/" + m_Name : m_Parent.path + "/" + m_Name;
        public string layout => m_Layout;
        public InputDevice device => m_Device;
        public InputControl parent => m_Parent;
        public ReadOnlyArray<InputControl> children => new ReadOnlyArray<InputControl>(m_Children.ToArray());
        public ReadOnlyArray<string> usages => new ReadOnlyArray<string>(m_Usages);
        public ReadOnlyArray<string> aliases => new ReadOnlyArray<string>(m_Aliases);
        public bool noisy { get; set; }
        public bool synthetic { get; set; }
        public float magnitude => EvaluateMagnitude();
        public abstract Type valueType { get; }
        public abstract int valueSizeInBytes { get; }

        public InputControl this[string path] => TryGetChildControl(path) ?? throw new KeyNotFoundException($"Cannot find control '{path}' as child of '{this}'");

        public virtual float EvaluateMagnitude() => -1f;

        public abstract object ReadValueAsObject();

        public bool IsPressed(float buttonPressPoint = 0f)
        {
            var point = buttonPressPoint > 0f ? buttonPressPoint : InputSystem.settings.defaultButtonPressPoint;
            return EvaluateMagnitude() >= point;
        }

        public bool IsActuated(float threshold = 0f)
        {
            // A control that reports no magnitude (-1, as a device does) never counts as actuated
            // here, while the real package counts it as actuated whenever its state differs from
            // the default.
            var value = EvaluateMagnitude();
            return threshold > 0f ? value >= threshold : value > 0f;
        }

        public InputControl TryGetChildControl(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            var current = this;
            foreach (var part in path.Trim('/').Split('/'))
            {
                InputControl next = null;
                foreach (var child in current.m_Children)
                {
                    if (string.Equals(child.m_Name, part, StringComparison.OrdinalIgnoreCase)
                        || Array.Exists(child.m_Aliases, a => string.Equals(a, part, StringComparison.OrdinalIgnoreCase)))
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public TControl TryGetChildControl<TControl>(string path) where TControl : InputControl => TryGetChildControl(path) as TControl;

        public TControl GetChildControl<TControl>(string path) where TControl : InputControl
        {
            return TryGetChildControl<TControl>(path) ?? throw new ArgumentException($"Cannot find control '{path}' as child of '{this}'", nameof(path));
        }

        /// <summary>Creates a child control (devices and composite controls build their trees with it).</summary>
        internal TControl AddChild<TControl>(TControl control, string name, string layout, string displayName = null) where TControl : InputControl
        {
            control.m_Name = name;
            control.m_Layout = layout;
            control.m_DisplayName = displayName;
            control.m_Parent = this;
            control.m_Device = m_Device;
            m_Children.Add(control);
            m_Device?.RegisterControl(control);
            return control;
        }

        internal IEnumerable<InputControl> Descendants()
        {
            foreach (var child in m_Children)
            {
                yield return child;
                foreach (var grandChild in child.Descendants())
                {
                    yield return grandChild;
                }
            }
        }

        public override string ToString() => $"{m_Layout}:{path}";
    }

    /// <summary>A control whose value is a <typeparamref name="TValue"/>.</summary>
    public abstract class InputControl<TValue> : InputControl where TValue : struct
    {
        private TValue m_Value;

        public override Type valueType => typeof(TValue);
        public override int valueSizeInBytes => System.Runtime.InteropServices.Marshal.SizeOf(typeof(TValue));

        public TValue value => ReadValue();

        /// <summary>
        /// No processors run in this stub, so ReadValue returns the raw value; the real package
        /// applies the control's processors, such as a stick's deadzone.
        /// </summary>
        public TValue ReadValue() => ReadUnprocessedValue();

        public virtual TValue ReadUnprocessedValue() => m_Value;

        public TValue ReadDefaultValue() => default;

        public override object ReadValueAsObject() => ReadValue();

        /// <summary>Stand-in entry point: the control now reads <paramref name="value"/>.</summary>
        public virtual void SetValue(TValue value)
        {
            m_Value = value;
            m_Device?.MarkUpdated();
        }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    /// <summary>A float axis control.</summary>
    public class AxisControl : InputControl<float>
    {
        public override float EvaluateMagnitude() => Math.Abs(ReadValue());
    }

    /// <summary>A button: an axis that counts as pressed at its press point.</summary>
    public class ButtonControl : AxisControl
    {
        private int m_PressedFrame = -1;
        private int m_ReleasedFrame = -1;
        private bool m_WasPressed;

        public float pressPoint = -1f;

        public float pressPointOrDefault => pressPoint > 0f ? pressPoint : InputSystem.settings.defaultButtonPressPoint;

        public bool isPressed => ReadValue() >= pressPointOrDefault;

        public bool wasPressedThisFrame => m_PressedFrame == Time.frameCount;

        public bool wasReleasedThisFrame => m_ReleasedFrame == Time.frameCount;

        public override void SetValue(float value)
        {
            base.SetValue(value);
            var pressed = isPressed;
            if (pressed && !m_WasPressed)
            {
                m_PressedFrame = Time.frameCount;
            }
            else if (!pressed && m_WasPressed)
            {
                m_ReleasedFrame = Time.frameCount;
            }
            m_WasPressed = pressed;
        }

        /// <summary>Stand-in entry point: presses the button (value 1).</summary>
        public void Press() => SetValue(1f);

        /// <summary>Stand-in entry point: releases the button (value 0).</summary>
        public void Release() => SetValue(0f);
    }

    /// <summary>A keyboard key.</summary>
    public class KeyControl : ButtonControl
    {
        public Key keyCode { get; internal set; }
        public int scanCode { get; internal set; }
    }

    /// <summary>A button that reads as pressed while any key of its keyboard is.</summary>
    public class AnyKeyControl : ButtonControl
    {
        public override float ReadUnprocessedValue()
        {
            if (device is Keyboard keyboard)
            {
                foreach (var key in keyboard.allKeys)
                {
                    if (key.isPressed)
                    {
                        return 1f;
                    }
                }
            }
            return 0f;
        }
    }

    /// <summary>An integer control.</summary>
    public class IntegerControl : InputControl<int>
    {
        public override float EvaluateMagnitude() => Math.Abs(ReadValue());
    }

    /// <summary>A two-axis control made of an x and a y axis.</summary>
    public class Vector2Control : InputControl<Vector2>
    {
        public AxisControl x { get; private set; }
        public AxisControl y { get; private set; }

        public Vector2Control()
        {
        }

        internal virtual void Build()
        {
            x = AddChild(new AxisControl(), "x", "Axis", "X");
            y = AddChild(new AxisControl(), "y", "Axis", "Y");
        }

        public override Vector2 ReadUnprocessedValue() => new Vector2(x?.ReadValue() ?? 0f, y?.ReadValue() ?? 0f);

        public override void SetValue(Vector2 value)
        {
            x?.SetValue(value.x);
            y?.SetValue(value.y);
            base.SetValue(value);
        }

        public override float EvaluateMagnitude() => ReadValue().magnitude;
    }

    /// <summary>A pointer delta.</summary>
    public class DeltaControl : Vector2Control
    {
    }

    /// <summary>A stick: a two-axis control with up, down, left and right buttons.</summary>
    public class StickControl : Vector2Control
    {
        public ButtonControl up { get; private set; }
        public ButtonControl down { get; private set; }
        public ButtonControl left { get; private set; }
        public ButtonControl right { get; private set; }

        internal override void Build()
        {
            base.Build();
            up = AddChild(new ButtonControl(), "up", "Button", "Up");
            down = AddChild(new ButtonControl(), "down", "Button", "Down");
            left = AddChild(new ButtonControl(), "left", "Button", "Left");
            right = AddChild(new ButtonControl(), "right", "Button", "Right");
        }

        public override void SetValue(Vector2 value)
        {
            base.SetValue(value);
            // The direction buttons are written only from here, so pressing up or left directly
            // leaves the stick's x, y and vector unchanged; in the real package those buttons read
            // the stick's own y and x state.
            up.SetValue(Math.Max(value.y, 0f));
            down.SetValue(Math.Max(-value.y, 0f));
            left.SetValue(Math.Max(-value.x, 0f));
            right.SetValue(Math.Max(value.x, 0f));
        }
    }

    /// <summary>A d-pad: four buttons read as a two-axis value.</summary>
    public class DpadControl : StickControl
    {
    }
}
