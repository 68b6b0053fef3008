/*
 * On attach to a panel, removes the two outline children and the background image from each
 * SelectableVE in its subtree that is a Button. It then calls InitPaths on every FadingImage found
 * there.
 */
using UnityEngine.UIElements;

public class LocalizerVE : VisualElement
{
    public void Setup(AttachToPanelEvent evt)
    {
        evt.StopImmediatePropagation();

        this.Query<SelectableVE>().ForEach(ve =>
        {
            if (ve is Button)
            {
                ve.Q<VisualElement>("pro-sel-outline")?.RemoveFromHierarchy();
                ve.Q<VisualElement>("hover-outline")?.RemoveFromHierarchy();
                ve.style.backgroundImage = null;
                ve.MarkDirtyRepaint();
            }
        });

        this.Query<FadingImage>().ForEach(image => image.InitPaths());
    }
}
