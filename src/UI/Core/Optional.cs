using System;

namespace UI.Core
{
    /// <summary>
    /// Wraps a reference that may be null, so work on it runs only when it is there.
    /// </summary>
    public static class Optional
    {
        public static Optional<T> Ref<T>(T value) where T : class
        {
            return new Optional<T>(value);
        }
    }

    /// <summary>
    /// A reference that may be null; Do runs the action only when it is set.
    /// </summary>
    public readonly struct Optional<T> where T : class
    {
        public readonly T Value;

        public Optional(T value)
        {
            Value = value;
        }

        public bool HasValue => Value != null;

        public void Do(Action<T> action)
        {
            if (Value != null)
            {
                action(Value);
            }
        }
    }
}
