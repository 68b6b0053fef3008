using UnityEngine.Events;

namespace Gameplay.Power
{
    /// <summary>
    /// Listeners on the breakers that status events add and let go of.
    /// </summary>
    public partial class ProtectedPowerSystem
    {
        /// <summary>
        /// Calls the handler when a breaker flips down and no breaker is left on.
        /// </summary>
        public void OnLastBreakerTrip(UnityAction handler)
        {
            OnBreakerFlipDown ??= new UnityEvent();
            OnBreakerFlipDown.AddListener(() =>
            {
                if (GetActiveBreakers() == 0)
                {
                    handler();
                }
            });
        }

        /// <summary>
        /// Drops the listeners added at run time to the forced shutdown and breaker flip-down
        /// events; the ones set on the asset stay.
        /// </summary>
        public void RemoveListeners()
        {
            OnSystemForcedShutdown?.RemoveAllListeners();
            OnBreakerFlipDown?.RemoveAllListeners();
        }
    }
}
