using System;

namespace Gameplay.Enhancements
{
    /// <summary>
    /// Flags backed by a byte: a state may hold several (Disabled with Inactive), and 0 holds none.
    /// </summary>
    [Serializable]
    [Flags]
    public enum EnhancementState : byte
    {
        /// <summary>
        /// Enhancement is inactive and not in use.
        /// </summary>
        Inactive = 1,

        /// <summary>
        /// Enhancement is currently active and effective.
        /// </summary>
        Active = 2,

        /// <summary>
        /// Enhancement is on a cooldown period before becoming active again.
        /// </summary>
        Cooldown = 4,

        /// <summary>
        /// Enhancement is disabled and cannot be activated.
        /// </summary>
        Disabled = 8,

        /// <summary>
        /// Enhancement failed and cannot be used until a later stage.
        /// </summary>
        Failed = 16,

        /// <summary>
        /// Enhancement was pushed past its limit and is overloaded.
        /// </summary>
        Overloaded = 32,

        /// <summary>
        /// Enhancement collapsed under overload.
        /// </summary>
        Implosion = 64
    }
}
