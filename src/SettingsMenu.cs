using System;
using UnityEngine;

/// <summary>
/// The settings menu opened from the main and escape menus.
/// </summary>
public class SettingsMenu : MonoBehaviour
{
    public static SettingsMenu Instance => MonoSingleton<SettingsMenu>.Instance;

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
