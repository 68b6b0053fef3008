using UnityEngine;

/// <summary>
/// The menu's chat list window.
/// </summary>
public class ChatListWindow : MonoBehaviour
{
    public static ChatListWindow Instance => MonoSingleton<ChatListWindow>.Instance;

    public bool IsOpen { get; private set; }

    public void OpenWindow(bool open) => IsOpen = open;

    public void ClosePanel() => IsOpen = false;
}
