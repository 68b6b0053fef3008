using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Ready-made yield instructions for coroutines.
    /// </summary>
    public static class Routines
    {
        public static WaitForSecondsRealtime WaitForSecondsRealtime(float seconds)
        {
            return new WaitForSecondsRealtime(seconds);
        }
    }
}
