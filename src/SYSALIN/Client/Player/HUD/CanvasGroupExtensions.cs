using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    /// Sets a canvas group's alpha in one call.
    /// </summary>
    public static class CanvasGroupExtensions
    {
        public static void SetAlpha(this CanvasGroup group, float alpha)
        {
            group.alpha = alpha;
        }
    }
}
