using System.Collections.Generic;
using UnityEngine;

namespace UI.MainHUD
{
    /// <summary>
    /// One WaitForSeconds per duration, made on first use and handed out again, so looping HUD
    /// animations do not allocate a new one each step.
    /// </summary>
    public static class WaitForSecondsCache
    {
        public static readonly Dictionary<float, WaitForSeconds> _cache = new Dictionary<float, WaitForSeconds>();

        public static WaitForSeconds Wait(float seconds)
        {
            if (!_cache.TryGetValue(seconds, out WaitForSeconds wait))
            {
                wait = new WaitForSeconds(seconds);
                _cache[seconds] = wait;
            }

            return wait;
        }
    }
}
