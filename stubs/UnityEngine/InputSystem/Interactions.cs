// Stand-in for the Input System package (UnityEngine.InputSystem, .Interactions): interaction types, registered by name and kept as data.
using System;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// An interaction that drives an action's phases. This stand-in keeps interactions as data (bindings' interaction
    /// strings, <see cref="InputSystem.RegisterInteraction{T}"/>); triggered actions go through their phases directly.
    /// </summary>
    public interface IInputInteraction
    {
        void Process(ref InputInteractionContext context);
        void Reset();
    }

    /// <summary>An interaction for values of one type.</summary>
    public interface IInputInteraction<TValue> : IInputInteraction where TValue : struct
    {
    }

    /// <summary>What an interaction sees and how it moves its action on.</summary>
    public struct InputInteractionContext
    {
        private InputActionPhase m_Phase;
        private double m_StartTime;
        private float m_Timeout;
        private readonly object m_Value;

        public InputInteractionContext(InputAction action, InputControl control, object value, double time)
        {
            this.action = action;
            this.control = control;
            m_Value = value;
            this.time = time;
            m_Phase = InputActionPhase.Waiting;
            m_StartTime = time;
            m_Timeout = 0f;
            timerHasExpired = false;
        }

        public InputAction action { get; }
        public InputControl control { get; }
        public InputActionPhase phase => m_Phase;
        public double time { get; }
        public double startTime => m_StartTime;
        public bool timerHasExpired { get; set; }
        public bool isWaiting => m_Phase == InputActionPhase.Waiting;
        public bool isStarted => m_Phase == InputActionPhase.Started;
        public float timerDuration => m_Timeout;

        public float ComputeMagnitude() => InputValueConversion.Magnitude(m_Value);

        public bool ControlIsActuated(float threshold = 0f)
        {
            var magnitude = ComputeMagnitude();
            return threshold > 0f ? magnitude >= threshold : magnitude > 0f;
        }

        public void Started()
        {
            m_StartTime = time;
            m_Phase = InputActionPhase.Started;
        }

        public void Performed() => m_Phase = InputActionPhase.Waiting;

        public void PerformedAndStayStarted() => m_Phase = InputActionPhase.Started;

        public void PerformedAndStayPerformed() => m_Phase = InputActionPhase.Performed;

        public void Canceled() => m_Phase = InputActionPhase.Canceled;

        public void Waiting() => m_Phase = InputActionPhase.Waiting;

        public void SetTimeout(float seconds) => m_Timeout = seconds;

        /// <summary>
        /// Empty in this stub, so the total is never recorded. Unity keeps this value to report how
        /// far the interaction's timeout has progressed.
        /// </summary>
        public void SetTotalTimeoutCompletionTime(float seconds)
        {
        }

        public TValue ReadValue<TValue>() where TValue : struct => InputValueConversion.Convert<TValue>(m_Value);
    }
}

namespace UnityEngine.InputSystem.Interactions
{
    /// <summary>Performs once the control is held for <see cref="duration"/> seconds.</summary>
    public class HoldInteraction : IInputInteraction
    {
        public float duration;
        public float pressPoint;

        public float durationOrDefault => duration > 0f ? duration : InputSystem.settings.defaultHoldTime;

        public void Process(ref InputInteractionContext context)
        {
            if (context.timerHasExpired)
            {
                context.PerformedAndStayPerformed();
                return;
            }
            // With pressPoint left at 0, this check passes for any magnitude above zero, so the
            // hold starts on the slightest actuation. Unity's HoldInteraction instead falls back
            // to the default button press point.
            if (context.isWaiting && context.ControlIsActuated(pressPoint))
            {
                context.Started();
                context.SetTimeout(durationOrDefault);
            }
            else if (!context.isWaiting && !context.ControlIsActuated())
            {
                context.Canceled();
            }
        }

        public void Reset()
        {
        }
    }

    /// <summary>Performs when the control is pressed and released within <see cref="duration"/> seconds.</summary>
    public class TapInteraction : IInputInteraction
    {
        public float duration;
        public float pressPoint;

        public float durationOrDefault => duration > 0f ? duration : InputSystem.settings.defaultTapTime;

        public void Process(ref InputInteractionContext context)
        {
            if (context.timerHasExpired)
            {
                context.Canceled();
                return;
            }
            // With pressPoint left at 0, any magnitude above zero starts the tap here. Unity's
            // TapInteraction falls back to the default button press point, and it uses a release
            // point when checking for the release.
            if (context.isWaiting && context.ControlIsActuated(pressPoint))
            {
                context.Started();
                context.SetTimeout(durationOrDefault);
            }
            else if (context.isStarted && !context.ControlIsActuated())
            {
                context.Performed();
            }
        }

        public void Reset()
        {
        }
    }

    /// <summary>How a <see cref="PressInteraction"/> reacts.</summary>
    public enum PressBehavior
    {
        PressOnly = 0,
        ReleaseOnly = 1,
        PressAndRelease = 2
    }

    /// <summary>Performs on press, on release, or both.</summary>
    public class PressInteraction : IInputInteraction
    {
        public float pressPoint;
        public PressBehavior behavior;

        public void Process(ref InputInteractionContext context)
        {
            var actuated = context.ControlIsActuated(pressPoint > 0f ? pressPoint : InputSystem.settings.defaultButtonPressPoint);
            switch (behavior)
            {
                case PressBehavior.PressOnly:
                    if (actuated && context.isWaiting)
                    {
                        context.PerformedAndStayPerformed();
                    }
                    else if (!actuated)
                    {
                        context.Canceled();
                    }
                    break;
                case PressBehavior.ReleaseOnly:
                    if (actuated && context.isWaiting)
                    {
                        context.Started();
                    }
                    else if (!actuated && context.isStarted)
                    {
                        context.Performed();
                    }
                    break;
                default:
                    if (actuated && context.isWaiting)
                    {
                        context.PerformedAndStayPerformed();
                    }
                    else if (!actuated && !context.isWaiting)
                    {
                        context.Performed();
                    }
                    break;
            }
        }

        public void Reset()
        {
        }
    }
}
