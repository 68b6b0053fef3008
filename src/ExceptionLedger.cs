using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the exceptions the game caught and carried on from, and logs them.
/// </summary>
public static class ExceptionLedger
{
    private static readonly List<Exception> entries = new List<Exception>();

    public static IReadOnlyList<Exception> Entries => entries;

    public static void Ledger(Exception exception)
    {
        if (exception == null)
            return;

        entries.Add(exception);
        Debug.LogException(exception);
    }
}
