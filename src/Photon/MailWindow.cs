/*
 * Only tracks whether the mail window is open; OpenPanel and ClosePanel set the IsOpen flag.
 */
using UnityEngine;

/// <summary>
/// The menu's mail window.
/// </summary>
public class MailWindow : MonoBehaviour
{
    public static MailWindow Instance => MonoSingleton<MailWindow>.Instance;

    /// <summary>
    /// Starts false, so the window counts as closed until OpenPanel is called.
    /// </summary>
    public bool IsOpen { get; private set; }

    public void OpenPanel() => IsOpen = true;

    public void ClosePanel() => IsOpen = false;
}
