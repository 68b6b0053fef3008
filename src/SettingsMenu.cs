using System;
using SYSALIN.Input;
using UI.Settings;
using UnityEngine;

/// <summary>
/// The settings menu opened from the main and escape menus: the menu stack's settings screen.
/// </summary>
public class SettingsMenu : MonoBehaviour
{
    public static SettingsMenu Instance => MonoSingleton<SettingsMenu>.Instance;

    public bool IsShown { get; private set; }

    public event Action<bool> OnShownChanged;

    /// <summary>
    /// The settings screen asks to leave through the cursor manager's messages (Message_ExitMenu).
    /// </summary>
    public void Awake()
    {
        CursorManagerComponent.Get().OnMessage += OnMessage;
    }

    public void OnDestroy()
    {
        if (CursorManagerComponent._instance != null)
            CursorManagerComponent._instance.OnMessage -= OnMessage;
    }

    public void ShowNow()
    {
        MenuScreenController.Instance.Open<SettingsUIPanel>();
        SetShown(true);
    }

    public void Hide()
    {
        MenuScreenController.Instance.CloseTop();
        SetShown(false);
    }

    private void OnMessage(Message msg)
    {
        if (msg.messageType == typeof(Message_ExitMenu))
            Hide();
    }

    private void SetShown(bool shown)
    {
        IsShown = shown;
        OnShownChanged?.Invoke(shown);
    }
}
