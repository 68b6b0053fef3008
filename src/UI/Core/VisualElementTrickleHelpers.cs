/*
 * Registers an event callback in the chosen propagation phase and hands back the same delegate, so
 * the caller can keep it for unregistering later.
 */
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// MyRegisterCallback for the trickle-down phase.
    /// </summary>
    public static class VisualElementTrickleHelpers
    {
        public static EventCallback<TEventType> MyRegisterCallback<TEventType>(this VisualElement element, EventCallback<TEventType> callback, TrickleDown useTrickleDown)
            where TEventType : EventBase<TEventType>, new()
        {
            element.RegisterCallback(callback, useTrickleDown);
            return callback;
        }
    }
}
