using System;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Runs one of two actions by a condition's value.
    /// </summary>
    public static class BoolBranchExtensions
    {
        public static void OnTrueOrFalse(this bool condition, Action onTrue, Action onFalse)
        {
            if (condition)
                onTrue?.Invoke();
            else
                onFalse?.Invoke();
        }
    }
}
