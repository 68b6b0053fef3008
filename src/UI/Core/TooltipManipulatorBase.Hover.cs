using System;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Tooltips installed by hand: data made from the hovered element, callbacks on enter and
    /// exit, a builder for the tooltip's content, and removal again.
    /// </summary>
    public partial class TooltipManipulatorBase<TooltipVEType, DataType> : IDisposable
    {
        /// <summary>
        /// Makes the data shown when the pointer enters or leaves the given element.
        /// </summary>
        public Func<VisualElement, DataType> hoverInData;
        public Func<VisualElement, DataType> hoverOutData;
        public Action<DataType> onHoverEnter;
        public Action<DataType> onHoverExit;

        /// <summary>
        /// Fills the tooltip element with its content before it shows.
        /// </summary>
        public Action<VisualElement> builder;

        /// <summary>
        /// The element the tooltip is placed under; the shared tooltip's own place when unset.
        /// </summary>
        public VisualElement TooltipContainer;

        /// <summary>
        /// Frames to wait after the pointer enters before the tooltip shows.
        /// </summary>
        public int Frames;
        public bool DisableOnPopupFocus = true;

        /// <summary>
        /// Class of the child of the target that the tooltip belongs to; the target itself when
        /// unset.
        /// </summary>
        public string _childClassToFind;

        public TooltipManipulatorBase(VisualElement owner, int frames = 0, bool disableOnPopupFocus = true)
        {
            Frames = frames;
            DisableOnPopupFocus = disableOnPopupFocus;
            owner?.AddManipulator(this);
        }

        /// <summary>
        /// Shows the data in the given tooltip element rather than the shared one.
        /// </summary>
        public TooltipManipulatorBase(TooltipVEType provider, DataType data)
        {
            Provider = provider;
            Data = data;
        }

        public void SetChildClassToFind(string className)
        {
            _childClassToFind = className;
        }

        /// <summary>
        /// Puts the tooltip on the element: the manipulator is added and the hover callbacks are
        /// called as the pointer enters and leaves.
        /// </summary>
        public void Install(VisualElement element)
        {
            element.AddManipulator(this);
            element.RegisterCallback<MouseEnterEvent>(HoverIn);
            element.RegisterCallback<MouseLeaveEvent>(HoverOut);
        }

        public void HoverIn(MouseEnterEvent evt)
        {
            VisualElement hovered = HoveredElement(evt.target as VisualElement);
            if (hoverInData != null)
                Data = hoverInData(hovered);

            if (builder != null && toolTipElement != null)
                builder(toolTipElement);

            onHoverEnter?.Invoke(Data);
        }

        public void HoverOut(MouseLeaveEvent evt)
        {
            VisualElement hovered = HoveredElement(evt.target as VisualElement);
            if (hoverOutData != null)
                Data = hoverOutData(hovered);

            onHoverExit?.Invoke(Data);
        }

        /// <summary>
        /// The element with the child class at or above the given one, or the given one.
        /// </summary>
        public VisualElement HoveredElement(VisualElement element)
        {
            if (string.IsNullOrEmpty(_childClassToFind))
                return element;

            for (VisualElement ve = element; ve != null; ve = ve.parent)
            {
                if (ve.ClassListContains(_childClassToFind))
                    return ve;
            }

            return element;
        }

        /// <summary>
        /// Builds the shown tooltip again from the current data.
        /// </summary>
        public void ForceRemake()
        {
            if (toolTipElement == null || !toolTipElement.isShowing)
                return;

            toolTipElement.Setup(Data);
            if (builder != null)
                builder(toolTipElement);
        }

        /// <summary>
        /// Takes the tooltip off its element; an open tooltip of that element is hidden.
        /// </summary>
        public void UnregisterTooltip()
        {
            if (target == null)
                return;

            VisualElement element = target;
            element.UnregisterCallback<MouseEnterEvent>(HoverIn);
            element.UnregisterCallback<MouseLeaveEvent>(HoverOut);
            if (_currentTarget != null && toolTipElement != null && toolTipElement.isShowing)
                toolTipElement.Hide();
            _currentTarget = null;
            element.RemoveManipulator(this);
        }

        public void Dispose()
        {
            UnregisterTooltip();
        }
    }
}
