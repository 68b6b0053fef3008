/*
 * A manipulator that shows a tooltip when the mouse enters its target. The manipulator finds the
 * element GetLastElement returns and looks among its components for the first one implementing
 * IToolTipDataProvider<DataType>. It copies that component's TooltipData, then positions and fills
 * the tooltip. The move and leave callbacks are registered only after a tooltip is shown, and
 * MouseLeave removes them, clears _currentTarget and hides the tooltip.
 */
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    public partial class TooltipManipulatorBase<TooltipVEType, DataType> : Manipulator where TooltipVEType : TooltipBaseVE
    {
        public IToolTipDataProvider<DataType> targetDataProvider;
        public VisualElement _currentTarget;
        /// <summary>
        /// If Provider is unset and the shared instance is not a TooltipVEType, this is null.
        /// </summary>
        public TooltipVEType toolTipElement => Provider ?? TooltipBaseVE.Instance as TooltipVEType;
        public DataType Data;
        public DataType AdditionalData;

        /// <summary>
        /// The tooltip element this manipulator shows its data in; the shared tooltip when unset.
        /// </summary>
        public TooltipVEType Provider;

        /// <summary>
        /// Where the tooltip opens relative to its element.
        /// </summary>
        public TooltipDirection Direction = TooltipDirection.Relative;

        /// <summary>
        /// Raised when the manipulator takes new data from its target.
        /// </summary>
        public UnityEngine.Events.UnityEvent OnInfoModified = new UnityEngine.Events.UnityEvent();

        public TooltipManipulatorBase()
        {
        }

        public TooltipManipulatorBase(DataType data)
        {
            Data = data;
        }

        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<MouseEnterEvent>(MouseIn);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<MouseEnterEvent>(MouseIn);
        }

        public void Update()
        {
            Debug.Log("UPDATE");
        }

        public void MouseIn(MouseEnterEvent e)
        {
            // A disabled target never shows a tooltip.
            if (!target.enabledInHierarchy)
                return;
            var visual = e.target as VisualElement;
            var parent = toolTipElement.GetLastElement(visual);
            // Re-entering the element that is already shown does nothing. When both this and
            // _currentTarget are null, the method also returns here.
            if(parent == _currentTarget)
                return;
            // Any open tooltip is hidden before switching, as it is when the target sits directly
            // inside the tooltip.
            if(toolTipElement.isShowing || target.parent == toolTipElement)
            {
                toolTipElement.Hide();
            }

            if (parent != null)
            {
                foreach (var dp in parent.GetComponents<MonoBehaviour>())
                {
                    // Only the first matching component is used, because the loop breaks after it.
                    if (typeof(IToolTipDataProvider<DataType>).IsAssignableFrom(dp.GetType()))
                    {
                        targetDataProvider = (dp as IToolTipDataProvider<DataType>);
                        Data = targetDataProvider.TooltipData;
                        // Listeners run after Data is updated but before the tooltip is positioned
                        // and filled.
                        OnInfoModified.Invoke();
                        toolTipElement.AdjustTarget(parent);
                        _currentTarget = parent;
                        toolTipElement.Setup(Data);
                        target.RegisterCallback<MouseMoveEvent>(MouseMove);
                        target.RegisterCallback<MouseLeaveEvent>(MouseLeave);
                        break;
                    }
                }
                  
            }

        }

        public void MouseMove(MouseMoveEvent evt)
        {
        }

        public void MouseLeave(MouseLeaveEvent e)
        {
            // Removing these callbacks and clearing _currentTarget lets the next mouse enter show
            // the tooltip again.
            target.UnregisterCallback<MouseMoveEvent>(MouseMove);
            target.UnregisterCallback<MouseLeaveEvent>(MouseLeave);
            _currentTarget = null;
            toolTipElement.Hide();
        }

    }
}
