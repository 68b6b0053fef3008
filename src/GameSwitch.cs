using System;
using System.Collections.Generic;

/// <summary>
/// A game-wide on/off setting that holders request: each request stands until its subscription is
/// disposed, and the latest request still standing decides the state (DefaultValue when none stands).
/// </summary>
public class GameSwitch
{
    private readonly List<Request> requests = new List<Request>();

    public GameSwitch(bool defaultValue)
    {
        DefaultValue = defaultValue;
    }

    public bool DefaultValue { get; }

    public bool IsOn => requests.Count > 0 ? requests[requests.Count - 1].Value : DefaultValue;

    /// <summary>
    /// Raised with the new state whenever it changes.
    /// </summary>
    public event Action<bool> Changed;

    /// <summary>
    /// Requests the given state until the returned subscription is disposed.
    /// </summary>
    public IDisposable On(bool value)
    {
        bool before = IsOn;
        var request = new Request(value);
        requests.Add(request);
        RaiseIfChanged(before);
        return new GameSignal.Subscription(() =>
        {
            bool previous = IsOn;
            requests.Remove(request);
            RaiseIfChanged(previous);
        });
    }

    private void RaiseIfChanged(bool before)
    {
        if (IsOn != before)
        {
            Changed?.Invoke(IsOn);
        }
    }

    private sealed class Request
    {
        public Request(bool value)
        {
            Value = value;
        }

        public bool Value { get; }
    }
}
