using System.Collections.Generic;
using UnityEngine.UIElements;

/// <summary>
/// The stack of open menu screens: GoBack closes the top one and shows the one under it again.
/// </summary>
public class UIStackController
{
    public static readonly UIStackController Instance = new UIStackController();

    public readonly Stack<VisualElement> screens = new Stack<VisualElement>();

    public void Push(VisualElement screen)
    {
        if (screens.Count > 0)
        {
            screens.Peek().style.display = DisplayStyle.None;
        }

        screen.style.display = DisplayStyle.Flex;
        screens.Push(screen);
    }

    public void GoBack()
    {
        if (screens.Count == 0)
        {
            return;
        }

        screens.Pop().style.display = DisplayStyle.None;
        if (screens.Count > 0)
        {
            screens.Peek().style.display = DisplayStyle.Flex;
        }
    }
}
