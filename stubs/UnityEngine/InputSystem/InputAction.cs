// Stand-in for the Input System package (UnityEngine.InputSystem): actions whose callbacks fire when the example or a test triggers them.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    /// <summary>The phase an action (or an interaction) is in.</summary>
    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Canceled
    }

    /// <summary>How an action reacts to its controls.</summary>
    public enum InputActionType
    {
        Value,
        Button,
        PassThrough
    }

    /// <summary>What changed, as reported by <see cref="InputSystem.onActionChange"/>.</summary>
    public enum InputActionChange
    {
        ActionEnabled,
        ActionDisabled,
        ActionMapEnabled,
        ActionMapDisabled,
        ActionStarted,
        ActionPerformed,
        ActionCanceled,
        BoundControlsAboutToChange,
        BoundControlsChanged
    }

    /// <summary>
    /// A named input action with bindings kept as data. Nothing reads real devices: the example or a test
    /// calls <see cref="Trigger"/> or <see cref="SimulateStarted"/>/<see cref="SimulatePerformed"/>/<see cref="SimulateCanceled"/>,
    /// which fire the callbacks (when the action is enabled) and make <see cref="ReadValue{TValue}"/> return the value.
    /// </summary>
    public sealed class InputAction : ICloneable, IDisposable
    {
        internal string m_Name;
        internal InputActionType m_Type;
        internal Guid m_Id;
        internal string m_ExpectedControlType;
        internal string m_Interactions;
        internal string m_Processors;
        internal InputActionMap m_ActionMap;
        internal readonly List<InputBinding> m_Bindings = new List<InputBinding>();

        private bool m_Enabled;
        private InputActionPhase m_Phase = InputActionPhase.Disabled;
        private object m_Value;
        private InputControl m_ActiveControl;
        private double m_StartTime;
        private double m_Time;
        private bool m_IsPressed;
        private int m_PressedFrame = -1;
        private int m_ReleasedFrame = -1;
        private int m_PerformedFrame = -1;
        private int m_CompletedFrame = -1;

        public InputAction() : this(null)
        {
        }

        public InputAction(string name = null, InputActionType type = default, string binding = null,
            string interactions = null, string processors = null, string expectedControlType = null)
        {
            m_Name = name;
            m_Type = type;
            m_Id = Guid.NewGuid();
            m_Interactions = interactions;
            m_Processors = processors;
            m_ExpectedControlType = expectedControlType;
            if (!string.IsNullOrEmpty(binding))
            {
                AddBindingInternal(new InputBinding(binding, name));
            }
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public string name => m_Name;
        public InputActionType type => m_Type;
        public Guid id => m_Id;
        public string expectedControlType
        {
            get => m_ExpectedControlType;
            set => m_ExpectedControlType = value;
        }
        public string interactions => m_Interactions;
        public string processors => m_Processors;
        public InputActionMap actionMap => m_ActionMap;
        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(m_Bindings.ToArray());

        /// <summary>The controls that the bindings name; this stand-in resolves none.</summary>
        public ReadOnlyArray<InputControl> controls => new ReadOnlyArray<InputControl>(Array.Empty<InputControl>());

        public InputControl activeControl => m_ActiveControl;
        public Type activeValueType => m_Value?.GetType();
        public bool enabled => m_Enabled;
        public InputActionPhase phase => m_Phase;
        public bool triggered => WasPerformedThisFrame();
        /// <summary>
        /// Kept but never read: enabling an action here never checks its controls' initial state.
        /// </summary>
        public bool wantsInitialStateCheck { get; set; }

        public void Enable()
        {
            if (m_Enabled)
            {
                return;
            }
            m_Enabled = true;
            m_Phase = InputActionPhase.Waiting;
            InputSystem.NotifyActionChange(this, InputActionChange.ActionEnabled);
        }

        public void Disable()
        {
            if (!m_Enabled)
            {
                return;
            }
            if (m_Phase == InputActionPhase.Started || m_Phase == InputActionPhase.Performed)
            {
                SimulateCanceled();
            }
            m_Enabled = false;
            m_Phase = InputActionPhase.Disabled;
            m_Value = null;
            m_IsPressed = false;
            InputSystem.NotifyActionChange(this, InputActionChange.ActionDisabled);
        }

        public void Reset()
        {
            m_Value = null;
            m_IsPressed = false;
            m_ActiveControl = null;
            m_Phase = m_Enabled ? InputActionPhase.Waiting : InputActionPhase.Disabled;
        }

        /// <summary>
        /// Converts the kept value between bool, number and vector, and gives default when that
        /// fails, where the package throws InvalidOperationException for a type that does not match
        /// the control's.
        /// </summary>
        public TValue ReadValue<TValue>() where TValue : struct => InputValueConversion.Convert<TValue>(m_Value);

        public object ReadValueAsObject() => m_Value;

        public float GetControlMagnitude() => InputValueConversion.Magnitude(m_Value);

        public bool IsPressed() => m_IsPressed;

        public bool IsInProgress() => m_Phase == InputActionPhase.Started || m_Phase == InputActionPhase.Performed;
        public bool inProgress => IsInProgress();

        public bool WasPressedThisFrame() => m_PressedFrame == Time.frameCount;

        public bool WasReleasedThisFrame() => m_ReleasedFrame == Time.frameCount;

        public bool WasPerformedThisFrame() => m_PerformedFrame == Time.frameCount;

        public bool WasCompletedThisFrame() => m_CompletedFrame == Time.frameCount;

        /// <summary>
        /// Stand-in entry point: a control of this action now has <paramref name="value"/>. An actuated value
        /// starts the action (if it was waiting) and performs it; a released value (null, false, 0, zero vector) cancels it.
        /// A pass-through action performs on every value.
        /// </summary>
        public void Trigger(object value, InputControl control = null)
        {
            if (!m_Enabled)
            {
                return;
            }
            if (m_Type == InputActionType.PassThrough)
            {
                SimulatePerformed(value, control);
                return;
            }
            // The interactions string is kept but never applied, and a button performs on any
            // non-zero value, where the package waits for the press point before performed.
            if (InputValueConversion.Magnitude(value) > 0f)
            {
                if (m_Phase == InputActionPhase.Waiting || m_Phase == InputActionPhase.Canceled)
                {
                    SimulateStarted(value, control);
                }
                SimulatePerformed(value, control);
            }
            else if (m_Phase == InputActionPhase.Started || m_Phase == InputActionPhase.Performed)
            {
                SimulateCanceled(value, control);
            }
        }

        /// <summary>Stand-in entry point: presses a button action (value 1) and fires started and performed.</summary>
        public void Press() => Trigger(1f);

        /// <summary>Stand-in entry point: releases a button action (value 0) and fires canceled.</summary>
        public void Release() => Trigger(0f);

        /// <summary>Stand-in entry point: fires <see cref="started"/> with the value.</summary>
        public void SimulateStarted(object value = null, InputControl control = null)
        {
            if (!m_Enabled)
            {
                return;
            }
            SetValue(value, control);
            m_StartTime = m_Time;
            m_Phase = InputActionPhase.Started;
            Fire(started, InputActionChange.ActionStarted);
        }

        /// <summary>Stand-in entry point: fires <see cref="performed"/> with the value.</summary>
        public void SimulatePerformed(object value = null, InputControl control = null)
        {
            if (!m_Enabled)
            {
                return;
            }
            if (m_Phase != InputActionPhase.Started && m_Phase != InputActionPhase.Performed)
            {
                m_StartTime = Now();
            }
            SetValue(value, control);
            m_Phase = InputActionPhase.Performed;
            m_PerformedFrame = Time.frameCount;
            Fire(performed, InputActionChange.ActionPerformed);
        }

        /// <summary>Stand-in entry point: fires <see cref="canceled"/>; the value then reads as default.</summary>
        public void SimulateCanceled(object value = null, InputControl control = null)
        {
            if (!m_Enabled)
            {
                return;
            }
            SetValue(value, control);
            m_Phase = InputActionPhase.Canceled;
            m_CompletedFrame = Time.frameCount;
            Fire(canceled, InputActionChange.ActionCanceled);
            m_Phase = InputActionPhase.Waiting;
            m_Value = null;
        }

        private void SetValue(object value, InputControl control)
        {
            var processed = InputSystem.ApplyProcessors(m_Processors, value, control);
            if (control != null)
            {
                m_ActiveControl = control;
                foreach (var binding in m_Bindings)
                {
                    if (!string.IsNullOrEmpty(binding.processors) && InputControlPath.Matches(binding.effectivePath, control))
                    {
                        processed = InputSystem.ApplyProcessors(binding.processors, processed, control);
                    }
                }
            }
            m_Value = processed;
            m_Time = Now();
            var pressed = InputValueConversion.Magnitude(processed) >= InputSystem.settings.defaultButtonPressPoint;
            if (pressed && !m_IsPressed)
            {
                m_PressedFrame = Time.frameCount;
            }
            else if (!pressed && m_IsPressed)
            {
                m_ReleasedFrame = Time.frameCount;
            }
            m_IsPressed = pressed;
        }

        private void Fire(Action<CallbackContext> callback, InputActionChange change)
        {
            var context = new CallbackContext(this, m_Phase, m_Value, m_ActiveControl, m_Time, m_StartTime);
            callback?.Invoke(context);
            m_ActionMap?.NotifyActionTriggered(context);
            InputSystem.NotifyActionChange(this, change);
        }

        private static double Now() => Time.realtimeSinceStartup;

        internal void AddBindingInternal(InputBinding binding)
        {
            if (binding.id == Guid.Empty)
            {
                binding.id = Guid.NewGuid();
            }
            binding.action = m_Name;
            m_Bindings.Add(binding);
        }

        internal InputBinding GetBindingInternal(int index) => m_Bindings[index];

        internal void SetBindingInternal(int index, InputBinding binding) => m_Bindings[index] = binding;

        internal int BindingCount => m_Bindings.Count;

        public InputAction Clone()
        {
            var clone = new InputAction(m_Name, m_Type, null, m_Interactions, m_Processors, m_ExpectedControlType);
            clone.m_Id = m_Id;
            clone.m_Bindings.AddRange(m_Bindings);
            return clone;
        }

        object ICloneable.Clone() => Clone();

        /// <summary>
        /// Does nothing here; in the package, disposing an action frees its internal state.
        /// </summary>
        public void Dispose()
        {
        }

        public override string ToString()
        {
            var text = m_Name ?? "<Unnamed>";
            if (m_ActionMap != null && !string.IsNullOrEmpty(m_ActionMap.name))
            {
                text = m_ActionMap.name + "/" + text;
            }
            return text;
        }

        /// <summary>What a started, performed or canceled callback receives.</summary>
        public struct CallbackContext
        {
            private readonly InputAction m_Action;
            private readonly InputActionPhase m_Phase;
            private readonly object m_Value;
            private readonly InputControl m_Control;
            private readonly double m_Time;
            private readonly double m_StartTime;

            internal CallbackContext(InputAction action, InputActionPhase phase, object value, InputControl control, double time, double startTime)
            {
                m_Action = action;
                m_Phase = phase;
                m_Value = value;
                m_Control = control;
                m_Time = time;
                m_StartTime = startTime;
            }

            public InputAction action => m_Action;
            public InputActionPhase phase => m_Action == null ? InputActionPhase.Disabled : m_Phase;
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public InputControl control => m_Control;
            /// <summary>
            /// Always null here, since interactions are never applied; in the package this is the
            /// interaction that drove the callback.
            /// </summary>
            public IInputInteraction interaction => null;
            public double time => m_Time;
            public double startTime => m_StartTime;
            public double duration => m_Time - m_StartTime;
            public Type valueType => m_Value?.GetType();
            /// <summary>
            /// Always 0 here; the package reports the size of the value in bytes.
            /// </summary>
            public int valueSizeInBytes => 0;

            public TValue ReadValue<TValue>() where TValue : struct => InputValueConversion.Convert<TValue>(m_Value);

            public object ReadValueAsObject() => m_Value;

            public bool ReadValueAsButton() => InputValueConversion.Magnitude(m_Value) >= InputSystem.settings.defaultButtonPressPoint;

            public override string ToString() => $"{{ action={m_Action} phase={phase} time={m_Time} control={m_Control} value={m_Value} }}";
        }
    }

    /// <summary>Reads a kept value (bool, number or vector) as the type the caller asks for.</summary>
    internal static class InputValueConversion
    {
        public static TValue Convert<TValue>(object value) where TValue : struct
        {
            switch (value)
            {
                case null:
                    return default;
                case TValue typed:
                    return typed;
            }
            object converted = null;
            var target = typeof(TValue);
            if (value is bool flag)
            {
                value = flag ? 1f : 0f;
            }
            if (target == typeof(bool))
            {
                converted = Magnitude(value) > 0f;
            }
            else if (target == typeof(Vector2) && value is Vector3 v3)
            {
                converted = new Vector2(v3.x, v3.y);
            }
            else if (target == typeof(Vector3) && value is Vector2 v2)
            {
                converted = new Vector3(v2.x, v2.y, 0f);
            }
            else if (value is IConvertible && (target.IsPrimitive || target == typeof(decimal)))
            {
                converted = System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
            }
            return converted is TValue result ? result : default;
        }

        public static float Magnitude(object value)
        {
            switch (value)
            {
                case null:
                    return 0f;
                case bool flag:
                    return flag ? 1f : 0f;
                case Vector2 v2:
                    return v2.magnitude;
                case Vector3 v3:
                    return v3.magnitude;
                case IConvertible convertible when !(value is string):
                    return Math.Abs(convertible.ToSingle(System.Globalization.CultureInfo.InvariantCulture));
                default:
                    return 1f;
            }
        }
    }
}
