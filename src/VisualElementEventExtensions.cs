using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using OpsiveEvents = Opsive.Shared.Events.EventHandler;

/// <summary>
/// Element helpers for menu widgets: named menu events that end when the element leaves its
/// panel, child lookup by name, coroutines kept per element, status classes and dropdown choices.
/// </summary>
public static class VisualElementEventExtensions
{
    private static readonly Dictionary<(VisualElement, string), Coroutine> coroutines = new Dictionary<(VisualElement, string), Coroutine>();

    /// <summary>
    /// Listens to the named global event until the element leaves its panel.
    /// </summary>
    public static void SubscribeToEvent(this VisualElement element, string eventName, Action listener)
    {
        OpsiveEvents.RegisterEvent(eventName, listener);
        element.RegisterCallback<DetachFromPanelEvent>(_ => OpsiveEvents.UnregisterEvent(eventName, listener));
    }

    public static void SubscribeToEvent(this VisualElement element, string eventName, Action<bool> listener) => element.SubscribeToEvent<bool>(eventName, listener);

    public static void SubscribeToEvent<T>(this VisualElement element, string eventName, Action<T> listener)
    {
        OpsiveEvents.RegisterEvent(eventName, listener);
        element.RegisterCallback<DetachFromPanelEvent>(_ => OpsiveEvents.UnregisterEvent(eventName, listener));
    }

    /// <summary>
    /// The direct child with the given name.
    /// </summary>
    public static bool TryChildOfName(this VisualElement element, string name, out VisualElement child)
    {
        foreach (VisualElement candidate in element.hierarchy.Children())
        {
            if (candidate.name == name)
            {
                child = candidate;
                return true;
            }
        }

        child = null;
        return false;
    }

    /// <summary>
    /// Runs the routine for the element under the key, stopping the one it ran under that key
    /// before.
    /// </summary>
    public static Coroutine StartCoroutine(this VisualElement element, string key, IEnumerator routine)
    {
        if (coroutines.TryGetValue((element, key), out Coroutine running) && running != null)
            CoroutineHelper.Current.Stop(running);

        Coroutine started = CoroutineHelper.Current.RunCoroutine(routine);
        coroutines[(element, key)] = started;
        return started;
    }

    /// <summary>
    /// Marks the element with the status class and shows the status text as its tooltip.
    /// </summary>
    public static void SetStatus(this VisualElement element, string statusClass, string text)
    {
        element.AddToClassList(statusClass);
        element.tooltip = text;
    }

    /// <summary>
    /// Fills the dropdown with the choices; the selection is kept when it is still among them.
    /// </summary>
    public static void BindingSetup(this DropdownField dropdown, List<string> choices)
    {
        dropdown.choices = choices;
        if (!choices.Contains(dropdown.value))
            dropdown.SetValueWithoutNotify(choices.Count > 0 ? choices[0] : null);
    }

    /// <summary>
    /// The navigator that moves focus inside the element: the element itself, its first navigator
    /// child, or a new navigator added to it.
    /// </summary>
    public static NavigatorVE GetOrCreateNavigator(this VisualElement element)
    {
        if (element is NavigatorVE self)
            return self;

        NavigatorVE navigator = element.Q<NavigatorVE>();
        if (navigator == null)
        {
            navigator = new NavigatorVE();
            element.Add(navigator);
        }

        return navigator;
    }
}
