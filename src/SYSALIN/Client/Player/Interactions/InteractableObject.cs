using UnityEngine.Events;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// A ship device the crew works that charges, is used up and then cools down (the speed
    /// boost): its state, with the change from one state to the next raised to listeners, its
    /// cooldown length and the cooldown left.
    /// </summary>
    public class InteractableObject
    {
        /// <summary>The device's states.</summary>
        public enum EState
        {
            /// <summary>Idle: ready and not in use.</summary>
            CLEAR,
            /// <summary>Charging up again after use.</summary>
            ACTIVATING,
            /// <summary>In use, being used up.</summary>
            DEPLETING,
        }

        /// <summary>
        /// A value whose listeners hear each change.
        /// </summary>
        public class ObservedValue<T>
        {
            private T _value;

            public readonly UnityEvent<T> onValueChanged = new UnityEvent<T>();

            public ObservedValue()
            {
            }

            public ObservedValue(T initial)
            {
                _value = initial;
            }

            /// <summary>The value; setting another value raises onValueChanged.</summary>
            public T Value
            {
                get => _value;
                set
                {
                    if (Equals(_value, value))
                    {
                        return;
                    }
                    _value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        /// <summary>Raised with the state left and the state entered.</summary>
        public readonly UnityEvent<EState, EState> onStateChanged = new UnityEvent<EState, EState>();

        /// <summary>Length of a full cooldown, in seconds.</summary>
        public readonly EventVariable<float> cooldown = new EventVariable<float>(0f);

        /// <summary>Cooldown left, in seconds.</summary>
        public readonly ObservedValue<float> remaining_cooldown = new ObservedValue<float>(0f);

        public EState State { get; private set; } = EState.CLEAR;

        /// <summary>Moves to the state; a move to another state raises onStateChanged.</summary>
        public void SetState(EState state)
        {
            if (State == state)
            {
                return;
            }
            EState from = State;
            State = state;
            onStateChanged.Invoke(from, state);
        }

        /// <summary>Starts a cooldown of this many seconds, charging up (ACTIVATING).</summary>
        public void StartCooldown(float seconds)
        {
            cooldown.Value = seconds;
            remaining_cooldown.Value = seconds;
            SetState(EState.ACTIVATING);
        }

        /// <summary>
        /// Counts the cooldown down by this many seconds; at zero the device is clear again.
        /// </summary>
        public void Tick(float deltaTime)
        {
            if (State != EState.ACTIVATING)
            {
                return;
            }
            float left = remaining_cooldown.Value - deltaTime;
            remaining_cooldown.Value = left > 0f ? left : 0f;
            if (left <= 0f)
            {
                SetState(EState.CLEAR);
            }
        }
    }
}
