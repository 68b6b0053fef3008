using System;

namespace VFX
{
    /// <summary>
    /// Announces when a malfunction starts or ends, so its effects can show or hide.
    /// </summary>
    public static class Malfunction
    {
        public static event Action<bool> ToggleMalfunction;

        public static bool IsActive { get; private set; }

        public static void SetMalfunction(bool active)
        {
            IsActive = active;
            ToggleMalfunction?.Invoke(active);
        }
    }
}
