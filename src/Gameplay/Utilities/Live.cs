using System;

namespace Gameplay.Utilities
{
    /// <summary>
    /// Values that tell their listeners when they change, for view models that a UI watches.
    /// </summary>
    public static class Live
    {
        /// <summary>
        /// A bool that raises OnChanged with the new value whenever it changes.
        /// </summary>
        public class Bool
        {
            private bool value;

            public event Action<bool> OnChanged;

            public Bool(bool initial = false)
            {
                value = initial;
            }

            public bool Value
            {
                get => value;
                set
                {
                    if (this.value == value)
                        return;

                    this.value = value;
                    OnChanged?.Invoke(value);
                }
            }

            public static implicit operator bool(Bool live) => live != null && live.value;
        }
    }
}
