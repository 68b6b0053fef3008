using UnityEngine.UIElements;

namespace UI.Fabricator
{
    /// <summary>
    /// Emits a fabricator action hint over the terminal's document, blurring the document while
    /// the screen changes.
    /// </summary>
    public static class FabricatorTooltipExtensions
    {
        public static void RequireElementBlurTooltip(this VisualElement root, FabricatorEmitTooltip tooltip)
        {
            if (root == null || tooltip == null)
            {
                return;
            }

            root.AddToClassList(UI.Core.VisualElementHelpers.BLURRED_CLASS);
            tooltip.Emit();
            root.schedule.Execute(() => root.RemoveFromClassList(UI.Core.VisualElementHelpers.BLURRED_CLASS));
        }
    }
}
