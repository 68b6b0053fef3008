/*
 * Tracks whether the logbook is shown. OnShownChanged is raised with the new state on every
 * ShowNow or Hide call, even when the state does not change.
 */
using System;
using UnityEngine;

/// <summary>
/// The logbook opened from the main menu.
/// </summary>
public class Logbook : MonoBehaviour
{
    public static Logbook Instance => MonoSingleton<Logbook>.Instance;

    public bool IsShown { get; private set; }

    public event Action<bool> OnShownChanged;

    public void ShowNow() => SetShown(true);

    public void Hide() => SetShown(false);

    private void SetShown(bool shown)
    {
        IsShown = shown;
        OnShownChanged?.Invoke(shown);
    }
}
