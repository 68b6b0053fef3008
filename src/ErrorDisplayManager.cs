using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows errors to the player: each one is logged, kept in Errors and passed to OnError.
/// </summary>
public static class ErrorDisplayManager
{
    public static readonly List<string> Errors = new List<string>();

    public static event Action<string> OnError;

    public static void DisplayError(string message)
    {
        Errors.Add(message);
        Debug.LogError(message);
        OnError?.Invoke(message);
    }
}
