using System;
using UnityEngine.UIElements;

namespace UI.HUD
{
    /// <summary>
    /// A menu's tab bar; OnTabBarChanged tells whether a tab bar menu is open.
    /// </summary>
    public class TabBarVE : VisualElement
    {
        public static event Action<bool> OnTabBarChanged;

        public static void RaiseTabBarChanged(bool open)
        {
            OnTabBarChanged?.Invoke(open);
        }
    }
}
