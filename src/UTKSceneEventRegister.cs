/*
 * Routes UI Toolkit callback registrations and channel subscriptions through a static register
 * when BuildConfig.Live is set, and straight to the element or channel otherwise. In live builds,
 * a callback registered while isCreatingDocument is set is queued as a PendingEvent instead of
 * being attached. CheckEndFrameEvents later attaches the queued callbacks, records them in the
 * static events list and clears the flag. RegisterDocument maps each document root to its
 * UIDocument while the root is attached to a panel, so a recorded event can find its document by
 * walking up its element's parents. All of this state is static and shared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Network;
using UnityEngine;
using UnityEngine.UIElements;
using BuildConfig = SYSALIN.BuildConfig;

/// <summary>
/// Extension entry points; outside live builds each has the same effect as the plain
/// RegisterCallback or Subscribe call.
/// </summary>
public static class UTKSceneEventRegisterUtils
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterTrackedCallback<T>(this VisualElement element,
        EventCallback<T> callback)
        where T : EventBase<T>, new()
    {
        if (BuildConfig.Live)
        {
            // In live builds this overload passes the element itself as the third argument.
            UTKSceneEventRegister.RegisterTrackedCallback(element, callback);
            return;
        }

        element.RegisterCallback(callback);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterTrackedCallback<T>(this VisualElement element,
        EventCallback<T> callback,
        VisualElement rootElement)
        where T : EventBase<T>, new()
    {
        if (BuildConfig.Live)
        {
            UTKSceneEventRegister.RegisterTrackedCallback(element, callback, rootElement);
            return;
        }

        element.RegisterCallback(callback);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterTrackedValueChangedCallback<VE, T>(
        this VE element,
        EventCallback<ChangeEvent<T>> callback)
        where VE : VisualElement, INotifyValueChanged<T>
    {
        if (BuildConfig.Live)
        {
            // A ChangeEvent callback goes through the same tracked path as any other event type,
            // so in live builds it can also be queued during document creation.
            UTKSceneEventRegister.RegisterTrackedCallback(element, callback);
            return;
        }

        element.RegisterValueChangedCallback(callback);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SubscribeTracked(this VisualElement element,
        Channel instanceDynamicTextSizeUpdated,
        System.Action settingUpdated)
    {
        if (BuildConfig.Live)
        {
            // In every build the handler ends up subscribed directly on the channel; the live path
            // only adds a call through the register.
            UTKSceneEventRegister.RegisterTrackedSubscription(element, instanceDynamicTextSizeUpdated,
                settingUpdated);
            return;
        }

        instanceDynamicTextSizeUpdated.Subscribe(settingUpdated);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SubscribeTracked<T>(this VisualElement element,
        Channel<T> instanceDynamicTextSizeUpdated,
        System.Action<T> settingUpdated)
    {
        if (BuildConfig.Live)
        {
            UTKSceneEventRegister.RegisterTrackedSubscription(element, instanceDynamicTextSizeUpdated,
                settingUpdated);
            return;
        }

        instanceDynamicTextSizeUpdated.Subscribe(settingUpdated);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SubscribeTracked<T1, T2>(this VisualElement element,
        Channel<T1, T2> instanceDynamicTextSizeUpdated,
        System.Action<T1, T2> settingUpdated)
    {
        if (BuildConfig.Live)
        {
            UTKSceneEventRegister.RegisterTrackedSubscription(element, instanceDynamicTextSizeUpdated,
                settingUpdated);
            return;
        }

        instanceDynamicTextSizeUpdated.Subscribe(settingUpdated);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SubscribeTracked<T1, T2, T3>(this VisualElement element,
        Channel<T1, T2, T3> instanceDynamicTextSizeUpdated,
        System.Action<T1, T2, T3> settingUpdated)
    {
        if (BuildConfig.Live)
        {
            UTKSceneEventRegister.RegisterTrackedSubscription(element, instanceDynamicTextSizeUpdated,
                settingUpdated);
            return;
        }

        instanceDynamicTextSizeUpdated.Subscribe(settingUpdated);
    }
}

public class UTKSceneEventRegister : MonoBehaviour
{
    /// <summary>
    /// Records of the callbacks attached by CheckEndFrameEvents.
    /// </summary>
    public static List<IRegisteredEvent> events = new List<IRegisteredEvent>();
    /// <summary>
    /// Maps a document's root element to its UIDocument; entries are added on AttachToPanelEvent
    /// and removed on DetachFromPanelEvent by the handlers set up in RegisterDocument.
    /// </summary>
    public static Dictionary<VisualElement, UIDocument> sceneDocuments = new Dictionary<VisualElement, UIDocument>();

    public static Dictionary<UIDocument, AutoUnsubscribeCollection> documentSubscriptions =
        new Dictionary<UIDocument, AutoUnsubscribeCollection>();

    /// <summary>
    /// While this is true in a live build, tracked callback registrations are queued rather than
    /// attached; CheckEndFrameEvents resets it.
    /// </summary>
    public static bool isCreatingDocument;
    public static List<PendingEvent> pendingDocCreationEvents = new List<PendingEvent>();
    /// <summary>
    /// Entries here are attached only if their element's panel tree is still empty and they are
    /// under 0.5 s old when CheckEndFrameEvents runs.
    /// </summary>
    public static List<PendingEvent> pendingEndFrameEvents = new List<PendingEvent>();
    public static AutoUnsubscribeCollection pendingSubscriptions = new AutoUnsubscribeCollection();

    public abstract class PendingEvent
    {
        /// <summary>
        /// Holds Time.timeSinceLevelLoad at construction, which CheckEndFrameEvents compares
        /// against its 0.5 s window.
        /// </summary>
        public float RegistrationTime;
        public VisualElement Element;

        public abstract IRegisteredEvent AsRegisteredEvent(UIDocument doc);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"{this.GetType().Name} Event: {this.ParentPath(this.Element)}";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ParentPath(VisualElement ve)
        {
            // Recurses to the top ancestor first, so the path reads from root to element. Example:
            // element E under root P gives \P\E, using each element's ToString, and a null element
            // gives a single backslash.
            string t = ve?.parent is not null ? this.ParentPath(ve.parent) : "";
            return t + "\\" + ve;
        }
    }

    public class PendingEvent<T> : PendingEvent where T : EventBase<T>, new()
    {
        public EventCallback<T> Callback;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PendingEvent(VisualElement element, EventCallback<T> callback)
        {
            this.Element = element;
            this.Callback = callback;

            this.RegistrationTime = Time.timeSinceLevelLoad;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IRegisteredEvent AsRegisteredEvent(UIDocument doc)
        {
            // Attaches the stored callback now and returns a record that can later detach it. The
            // document passed in is stored as given, and CheckEndFrameEvents passes null.
            this.Element.RegisterCallback(this.Callback);

            return new RegisteredEvent<T>
            {
                Callback = this.Callback,
                Document = doc,
                Element = this.Element
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"PendingEvent [{typeof(T).Name}]: {this.ParentPath(this.Element)}";
        }
    }

    public struct RegisteredEvent<T> : IRegisteredEvent where T : EventBase<T>, new()
    {
        public VisualElement Element;
        public EventCallback<T> Callback;
        public UIDocument Document;

        public UIDocument RootDocument
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Without a stored document, this walks from the element up through its parents
                // and returns the document of the first mapped root it meets. It returns null when
                // none is mapped, for example once the root has been detached.
                if (this.Document == null)
                {
                    for (var ve = this.Element; ve != null; ve = ve.parent)
                    {
                        if (sceneDocuments.TryGetValue(ve, out var doc))
                            return doc;
                    }

                    return null;
                }

                return this.Document;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unregister() => this.Element.UnregisterCallback(this.Callback);
    }

    public interface IRegisteredEvent
    {
        /// <summary>
        /// The root UIDocument for this event.
        /// </summary>
        UIDocument RootDocument { get; }

        void Unregister();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterTrackedCallback<T>(VisualElement element,
        EventCallback<T> callback)
        where T : EventBase<T>, new()
    {
        if (BuildConfig.Live)
        {
            // Reuses the element as the third argument, so both overloads share the queueing rule
            // below.
            UTKSceneEventRegister.RegisterTrackedCallback(element, callback, element);
            return;
        }

        element.RegisterCallback(callback);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterTrackedCallback<T>(VisualElement element,
        EventCallback<T> callback,
        VisualElement parentElement)
        where T : EventBase<T>, new()
    {
        if (BuildConfig.Live)
        {
            // Outside live builds, or when no document is being created, the callback is attached
            // immediately.
            if (isCreatingDocument)
            {
                pendingDocCreationEvents.Add(new PendingEvent<T>(element, callback));
                return;
            }
        }

        element.RegisterCallback(callback);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterTrackedSubscription(VisualElement element, Channel instanceDynamicTextSizeUpdated,
        System.Action settingUpdated)
    {
        instanceDynamicTextSizeUpdated.Subscribe(settingUpdated);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterTrackedSubscription<T>(VisualElement element, Channel<T> instanceDynamicTextSizeUpdated,
        System.Action<T> settingUpdated)
    {
        instanceDynamicTextSizeUpdated.Subscribe(settingUpdated);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterTrackedSubscription<T1, T2>(VisualElement element,
        Channel<T1, T2> instanceDynamicTextSizeUpdated,
        System.Action<T1, T2> settingUpdated)
    {
        instanceDynamicTextSizeUpdated.Subscribe(settingUpdated);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterTrackedSubscription<T1, T2, T3>(VisualElement element,
        Channel<T1, T2, T3> instanceDynamicTextSizeUpdated,
        System.Action<T1, T2, T3> settingUpdated)
    {
        instanceDynamicTextSizeUpdated.Subscribe(settingUpdated);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CleanAllEvents()
    {
        events.Clear();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CleanDocumentEvents(UIDocument doc)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CleanSubscriptions()
    {
        documentSubscriptions.Clear();

        pendingSubscriptions.UnsubscribeAll();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CleanDocumentSubscriptions(UIDocument doc)
    {
        // A document with no entry does nothing; otherwise its collection is unsubscribed before
        // the entry is removed.
        if (documentSubscriptions.TryGetValue(doc, out var collection))
            collection.UnsubscribeAll();
        documentSubscriptions.Remove(doc);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        documentSubscriptions.Clear();

        pendingSubscriptions.UnsubscribeAll();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PreRegisterDocument(UIDocument doc)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CheckEndFrameEvents()
    {
        // Queued callbacks are attached in registration order and recorded with a null document,
        // so their RootDocument is resolved later through sceneDocuments.
        if (pendingDocCreationEvents.Count > 0)
        {
            for (var i = 0; i < pendingDocCreationEvents.Count; i++)
            {
                var pendingEvent = pendingDocCreationEvents[i];
                events.Add(pendingEvent.AsRegisteredEvent(null));
            }

            pendingDocCreationEvents.Clear();
        }

        // Walks backwards because every entry visited is removed.
        for (var i = pendingEndFrameEvents.Count - 1; i >= 0; i--)
        {
            var pendingEvent = pendingEndFrameEvents[i];

            // An element whose panel already has content in its visual tree is dropped without
            // being attached.
            if (pendingEvent.Element.panel?.visualTree.Children().Any() == true)
            {
                pendingEndFrameEvents.RemoveAt(i);
                continue;
            }

            // Example: an entry registered at 10.0 s and checked at 10.3 s is attached; if it is
            // checked at 10.6 s, it is dropped.
            if (Time.timeSinceLevelLoad < pendingEvent.RegistrationTime + 0.5f)
            {
                events.Add(pendingEvent.AsRegisteredEvent(null));
            }

            pendingEndFrameEvents.RemoveAt(i);
        }

        // Ends the creation window so that later registrations attach directly.
        if (!isCreatingDocument)
            return;

        isCreatingDocument = false;
    }

    // document == the new document being created (using to associated register items with correct UIdocument)
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterDocument(UIDocument document)
    {
        var root = document.rootVisualElement;
        // Dictionary.Add throws if the root is already mapped. The detach handler removes the
        // entry, so attaching, detaching and attaching again works.
        root.RegisterCallback((EventCallback<AttachToPanelEvent>)((evt) =>
        {
            sceneDocuments.Add(root, document);
        }));
        root.RegisterCallback((EventCallback<DetachFromPanelEvent>)((evt) => { RemoveDocument(document, root); }));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RemoveDocument(UIDocument document, VisualElement rootElement)
    {
        sceneDocuments.Remove(rootElement);
    }
}
