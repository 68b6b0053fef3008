/*
 * Keeps one shared stack of UI panels. Push shows a panel by setting its display to Flex; Pop
 * hides the top panel with None and returns it.
 */
using System.Collections.Generic;
using UnityEngine.UIElements;

/// <summary>
/// Menu panels stacked over each other; the top one shows.
/// </summary>
public class MenuPanelLayering
{
    private static MenuPanelLayering _instance;

    public static MenuPanelLayering Instance => _instance ??= new MenuPanelLayering();

    private readonly Stack<VisualElement> panels = new Stack<VisualElement>();

    public VisualElement Top => panels.Count > 0 ? panels.Peek() : null;

    public void Push(VisualElement panel)
    {
        // A null panel is dropped, so Pop returns null only when the stack is empty.
        if (panel == null)
            return;
        panels.Push(panel);
        panel.style.display = DisplayStyle.Flex;
    }

    public VisualElement Pop()
    {
        if (panels.Count == 0)
            return null;
        VisualElement panel = panels.Pop();
        panel.style.display = DisplayStyle.None;
        return panel;
    }
}
