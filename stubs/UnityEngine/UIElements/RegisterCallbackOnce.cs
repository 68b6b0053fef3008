// Stand-in for UnityEngine.UIElements (UI Toolkit): CallbackEventHandler.RegisterCallbackOnce.
using System;

namespace UnityEngine.UIElements
{
    /// <summary>
    /// Registers a callback that is taken off again the first time it runs.
    /// </summary>
    public static class CallbackEventHandlerOnceExtensions
    {
        public static void RegisterCallbackOnce<TEventType>(this CallbackEventHandler handler, EventCallback<TEventType> callback, TrickleDown useTrickleDown = TrickleDown.NoTrickleDown)
            where TEventType : EventBase<TEventType>, new()
        {
            if (callback == null) throw new ArgumentException("callback parameter is null");
            EventCallback<TEventType> once = null;
            once = evt =>
            {
                handler.UnregisterCallback(once, useTrickleDown);
                callback(evt);
            };
            handler.RegisterCallback(once, useTrickleDown);
        }
    }
}
