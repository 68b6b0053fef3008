using System;

namespace Gameplay.Power
{
    /// <summary>
    /// All power breakers at once: a handler injected here hears every breaker in the scene
    /// switch on or off.
    /// </summary>
    public static class IPowerBreakerMultiton
    {
        /// <summary>
        /// Adds the handler to every breaker; a null handler is ignored.
        /// </summary>
        public static void InitInjectFNotNull(Action<bool> onBreakerChanged)
        {
            if (onBreakerChanged == null)
            {
                return;
            }
            foreach (PowerBreaker breaker in UnityEngine.Object.FindObjectsOfType<PowerBreaker>())
            {
                breaker.IsOn.UnregisterReaction(onBreakerChanged);
                breaker.IsOn.ReactToChange(onBreakerChanged);
            }
        }

        public static void RemoveInjectF(Action<bool> onBreakerChanged)
        {
            foreach (PowerBreaker breaker in UnityEngine.Object.FindObjectsOfType<PowerBreaker>())
            {
                breaker.IsOn.UnregisterReaction(onBreakerChanged);
            }
        }
    }
}
