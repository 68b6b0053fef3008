using System;
using System.Collections.Generic;

/// <summary>
/// A list of rewards shown to the player under section headers: up for Duration seconds once
/// started, or until closed when Duration is negative; the completion callbacks run once when it
/// goes.
/// </summary>
public class ListReward<T>
{
    public readonly List<T> Items;

    /// <summary>
    /// Seconds the list stays up; negative keeps it up until it is closed.
    /// </summary>
    public float Duration;

    public List<string> ListSectionHeaders = new List<string>();

    public bool IsShowing { get; private set; }

    public bool IsComplete { get; private set; }

    private Action _onComplete;

    public ListReward(List<T> items)
    {
        Items = items ?? new List<T>();
    }

    /// <summary>
    /// Adds a call made when the list goes away.
    /// </summary>
    public void Complete(Action onComplete)
    {
        _onComplete += onComplete;
    }

    /// <summary>
    /// Shows the list; with a duration it goes away by itself after that many seconds.
    /// </summary>
    public void Start()
    {
        if (IsShowing || IsComplete) return;
        IsShowing = true;
        if (Duration >= 0f)
        {
            RepeatEventScheduler.InvokeHandler(Close, Duration, false);
        }
    }

    /// <summary>
    /// Takes the list away and runs the completion callbacks, once.
    /// </summary>
    public void Close()
    {
        if (IsComplete) return;
        IsShowing = false;
        IsComplete = true;
        _onComplete?.Invoke();
    }
}
