using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The layout groups the debug menus open and close.
    /// </summary>
    public static class DebugGUILayout
    {
        public static void BeginHorizontal()
        {
            GUILayout.BeginHorizontal();
        }

        public static void EndHorizontal()
        {
            GUILayout.EndHorizontal();
        }

        public static void EndVertical()
        {
            GUILayout.EndVertical();
        }
    }
}
