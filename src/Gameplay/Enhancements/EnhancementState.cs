using System;

namespace Gameplay.Enhancements
{
    /// <summary>
    /// Backed by a byte and implicitly numbered 0 to 4; inserting a member shifts Cooldown,
    /// Disabled and Failed.
    /// </summary>
    [Serializable]
    public enum EnhancementState : byte
    {
        /// <summary>
        /// Enhancement is inactive and not in use.
        /// </summary>
        Inactive,

        /// <summary>
        /// Enhancement is currently active and effective.
        /// </summary>
        Active,

        /// <summary>
        /// Enhancement is on a cooldown period before becoming active again.
        /// </summary>
        Cooldown,

        /// <summary>
        /// Enhancement is disabled and cannot be activated.
        /// </summary>
        Disabled,

        /// <summary>
        /// Enhancement failed and cannot be used until a later stage.
        /// </summary>
        Failed,

        /// <summary>
        /// Enhancement was pushed past its limit and is overloaded.
        /// </summary>
        Overloaded,

        /// <summary>
        /// Enhancement collapsed under overload.
        /// </summary>
        Implosion
    }
}
