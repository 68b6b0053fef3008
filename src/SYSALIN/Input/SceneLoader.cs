using UnityEngine;

namespace SYSALIN.Input
{
    /// <summary>
    /// Keeps the window's size, as the cursor's resolution scale reads it.
    /// </summary>
    public class SceneLoader
    {
        public static readonly SceneLoader Instance = new SceneLoader();

        public int _cachedWindowScreenWidth => Screen.width;
        public int _cachedWindowScreenHeight => Screen.height;
    }
}
