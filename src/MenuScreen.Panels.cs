using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public abstract partial class MenuScreen
{
    /// <summary>
    /// The name the screen's log lines and requests go under.
    /// </summary>
    public string m_Thread;

    /// <summary>
    /// The UIStates class the screen shows now (on screen, off screen, moving).
    /// </summary>
    public string _visualState = UIStates.OFFSCREEN;

    /// <summary>
    /// The panels that make up the screen.
    /// </summary>
    public MenuPanels m_Panels => _panels ??= new MenuPanels(this);

    private MenuPanels _panels;

    /// <summary>
    /// States held for a time: the time each ends at, and what runs then.
    /// </summary>
    public readonly Dictionary<string, (float end, Action<string> onEnd)> _timedStates = new Dictionary<string, (float, Action<string>)>();

    /// <summary>
    /// The root of the screen's document.
    /// </summary>
    public VisualElement root => GetComponent<UIDocument>()?.rootVisualElement;

    /// <summary>
    /// Holds the state's class on the screen for duration seconds, then hands the state to onEnd.
    /// Registering a state that is still held changes nothing.
    /// </summary>
    public void RegisterState(string state, float duration, Action<string> onEnd)
    {
        EndTimedStates();
        if (_timedStates.ContainsKey(state))
            return;
        _timedStates[state] = (Time.time + duration, onEnd);
        UpdateStates();
    }

    /// <summary>
    /// Stops holding the state; its class stays only while it is the screen's visual state.
    /// </summary>
    public void RemoveState(string state)
    {
        _timedStates.Remove(state);
        UpdateStates();
    }

    /// <summary>
    /// Puts the classes of the visual state and the held states on the screen's root, and takes
    /// the others off.
    /// </summary>
    public void UpdateStates()
    {
        VisualElement screenRoot = root;
        if (screenRoot == null)
            return;
        foreach (string state in new[] { UIStates.ONSCREEN, UIStates.OFFSCREEN, UIStates.TRANSITION, UIStates.ALLHIDDEN })
            screenRoot.EnableInClassList(state, state == _visualState || _timedStates.ContainsKey(state));
    }

    private void EndTimedStates()
    {
        var ended = new List<KeyValuePair<string, (float end, Action<string> onEnd)>>();
        foreach (var timed in _timedStates)
        {
            if (Time.time >= timed.Value.end)
                ended.Add(timed);
        }
        foreach (var timed in ended)
        {
            _timedStates.Remove(timed.Key);
            timed.Value.onEnd?.Invoke(timed.Key);
        }
    }
}

/// <summary>
/// The panels of a menu screen: the objects registered with it, else the components of that type
/// under the screen.
/// </summary>
public class MenuPanels
{
    public readonly MenuScreen _screen;
    public readonly List<object> _panels = new List<object>();

    public MenuPanels(MenuScreen screen)
    {
        _screen = screen;
    }

    public void Register(object panel)
    {
        if (panel != null && !_panels.Contains(panel))
            _panels.Add(panel);
    }

    /// <summary>
    /// The screen's panel of type T; null when it has none.
    /// </summary>
    public T GetPanels<T>() where T : class
    {
        foreach (object panel in _panels)
        {
            if (panel is T typed)
                return typed;
        }
        return typeof(Component).IsAssignableFrom(typeof(T)) ? _screen.GetComponentInChildren(typeof(T), true) as T : null;
    }
}
