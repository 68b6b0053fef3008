using System;
using UI.Settings;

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
            PendingKeyBind = null;
            cancelled?.Invoke();
        }

        PendingKeyBind = entry;
        _keyBindSucceeded = onSuccess;
        _keyBindCancelled = onCancel;
    }
}
