using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Base of the shared tooltips. The last one attached to a panel is the Instance that the
    /// tooltip manipulators drive: they resolve the hovered element, point the tooltip at it and
    /// hand it the element's data, and hide it when the pointer leaves.
    /// </summary>
    public class TooltipBaseVE : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<TooltipBaseVE, UxmlTraits> { }

        public const string TOOLTIP_HIDDEN = "tooltip--hidden";

        public static TooltipBaseVE Instance;

        /// <summary>The element under which hovered elements are resolved, usually the panel root.</summary>
        public VisualElement Target;
        /// <summary>The element the tooltip is currently shown for.</summary>
        public VisualElement CurrentElement;
        public bool isShowing;

        public TooltipBaseVE()
        {
            pickingMode = PickingMode.Ignore;
            RegisterCallback<AttachToPanelEvent>(Setup);
            ShowTooltip(false);
        }

        public virtual void Setup(AttachToPanelEvent evt)
        {
            Instance = this;
            Target = evt.destinationPanel?.visualTree;
        }

        /// <summary>Shows the tooltip with the data of the element set by AdjustTarget.</summary>
        public void Setup(object data)
        {
            Show(CurrentElement, data);
        }

        public virtual void Show(VisualElement ve, params object[] data)
        {
            CurrentElement = ve;
            ShowTooltip(true);
        }

        public virtual void Hide()
        {
            ShowTooltip(false);
        }

        /// <summary>Places the tooltip's holder at the pointer.</summary>
        public virtual void Move(IMouseEvent evt)
        {
            VisualElement holder = parent ?? this;
            holder.style.left = evt.mousePosition.x;
            holder.style.top = evt.mousePosition.y;
        }

        public void ShowTooltip(bool show)
        {
            isShowing = show;
            EnableInClassList(TOOLTIP_HIDDEN, !show);
            style.display = show ? DisplayStyle.Flex : DisplayStyle.None;
        }

        public void AdjustTarget(VisualElement ve)
        {
            CurrentElement = ve;
        }

        /// <summary>
        /// The outermost element below Target that holds ve, so every child of a hovered element
        /// resolves to the same one. Without a Target this is the root of ve's tree.
        /// </summary>
        public VisualElement GetLastElement(VisualElement ve)
        {
            if (ve == null || ve == Target)
                return null;
            while (ve.parent != null && ve.parent != Target)
            {
                ve = ve.parent;
            }
            return ve;
        }
    }
}
