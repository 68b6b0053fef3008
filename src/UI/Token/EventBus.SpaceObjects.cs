using System;
using SYSALIN.Space;

/// <summary>
/// Named game-wide events that are not keyed by a message type.
/// </summary>
public static class EventBus
{
    /// <summary>
    /// Events about the objects in space.
    /// </summary>
    public static class SpaceObjectList
    {
        /// <summary>
        /// Raised with the object and its new health whenever an object's health changes.
        /// </summary>
        public static event Action<IDamageable, float> OnSpaceObjectHealthChanged;

        public static void RaiseSpaceObjectHealthChanged(IDamageable damageable, float health)
        {
            OnSpaceObjectHealthChanged?.Invoke(damageable, health);
        }
    }
}
