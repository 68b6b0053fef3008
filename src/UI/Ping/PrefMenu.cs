using UnityEngine.UIElements;

namespace UI.Ping
{
    /// <summary>
    /// Keeps the ping document out of the way of the menus: while a tab bar menu is open the
    /// pings are hidden.
    /// </summary>
    public class PrefMenu
    {
        public readonly UIDocument Doc;

        public PrefMenu(UIDocument doc)
        {
            Doc = doc;
        }

        public void UpdateTabBar(bool open)
        {
            Doc.rootVisualElement.style.display = open ? DisplayStyle.None : DisplayStyle.Flex;
        }
    }
}
