/*
 * Lets the user drag a UI Toolkit element with a pointer. Pressing captures the pointer and starts
 * a drag, each move adds the pointer's position change to the target's transform position, and
 * releasing or leaving the element ends the drag. _lastPos holds the previous pointer position, so
 * each move applies only the change since the last event.
 */
using UnityEngine.UIElements;
using UnityEngine;

namespace SYSALIN.Client.UI.Terminals
{
    public class PanelPanManipulator : PointerManipulator
    {
        public Vector3 _lastPos;

        public bool _pressed;
        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<PointerEnterEvent>(OnPointerEnter);
            target.RegisterCallback<PointerLeaveEvent>(OnPointerLeave);

            target.RegisterCallback<PointerDownEvent>(OnPointerDown);
            target.RegisterCallback<PointerUpEvent>(OnPointerUp);
            target.RegisterCallback<PointerMoveEvent>(OnPointerMove);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<PointerEnterEvent>(OnPointerEnter);
            target.UnregisterCallback<PointerLeaveEvent>(OnPointerLeave);

            target.UnregisterCallback<PointerDownEvent>(OnPointerDown);
            target.UnregisterCallback<PointerUpEvent>(OnPointerUp);
            target.UnregisterCallback<PointerMoveEvent>(OnPointerMove);
        }

        public void OnPointerEnter(PointerEnterEvent evt)
        {
            // Resetting here means a later move does not measure from a stale position.
            _lastPos = evt.position;
        }

        public void OnPointerLeave(PointerLeaveEvent evt)
        {
            _pressed = false;
        }

        public void OnPointerDown(PointerDownEvent evt)
        {
            // Capture keeps move and up events coming to the target even when the pointer is over
            // other elements.
            if (!target.HasPointerCapture(evt.pointerId)) target.CapturePointer(evt.pointerId);
            
            _pressed = true;
            _lastPos = evt.position;
        }

        public void OnPointerUp(PointerUpEvent evt)
        {
            if (target.HasPointerCapture(evt.pointerId)) target.ReleasePointer(evt.pointerId);
            
            _pressed = false;
        }

        public void OnPointerMove(PointerMoveEvent evt)
        {
            // Moves without a press are ignored, so hovering does nothing.
            if (!_pressed) return;

            // For example, last (100,50) and now (110,45) give a delta of (10,-5), which shifts
            // the element by that much.
            var delta = evt.position - _lastPos;
            target.transform.position += delta;
            
            _lastPos = evt.position;
        }
    }
}
