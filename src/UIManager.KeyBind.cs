using System;
using UI.Settings;
using UnityEngine;
using UnityEngine.UIElements;

public partial class UIManager
{
    /// <summary>
    /// The one UI manager that screens hand their requests to.
    /// </summary>
    public static UIManager Instance { get; } = new UIManager();

    /// <summary>
    /// The row waiting for the player to press its new key, or null.
    /// </summary>
    public KeyBindSettingsEntryVE PendingKeyBind { get; private set; }

    private Action _keyBindSucceeded;
    private Action _keyBindCancelled;

    /// <summary>
    /// Waits for the player's next key for this row; a request still waiting is cancelled first.
    /// </summary>
    public void RequestKeyBind(Action onSuccess, Action onCancel, KeyBindSettingsEntryVE entry)
    {
        if (PendingKeyBind != null)
        {
            var cancelled = _keyBindCancelled;
            PendingKeyBind.UnregisterCallback<KeyDownEvent>(OnKeyBindKeyDown);
            PendingKeyBind = null;
            cancelled?.Invoke();
        }

        PendingKeyBind = entry;
        _keyBindSucceeded = onSuccess;
        _keyBindCancelled = onCancel;
        entry.RegisterCallback<KeyDownEvent>(OnKeyBindKeyDown);
        entry.Focus();
    }

    /// <summary>
    /// The waiting row takes the key pressed on it as its new key; Escape cancels the request.
    /// </summary>
    public void OnKeyBindKeyDown(KeyDownEvent evt)
    {
        var entry = (KeyBindSettingsEntryVE)evt.currentTarget;
        if (entry != PendingKeyBind || evt.keyCode == KeyCode.None)
        {
            return;
        }

        entry.UnregisterCallback<KeyDownEvent>(OnKeyBindKeyDown);
        PendingKeyBind = null;
        if (evt.keyCode == KeyCode.Escape)
        {
            _keyBindCancelled?.Invoke();
            return;
        }

        entry.Key = evt.keyCode;
        _keyBindSucceeded?.Invoke();
    }
}
