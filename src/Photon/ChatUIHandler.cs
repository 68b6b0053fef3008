using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chat box of the room: the lines shown so far.
/// </summary>
public class ChatUIHandler : MonoBehaviour
{
    public static ChatUIHandler Instance => MonoSingleton<ChatUIHandler>.Instance;

    public readonly List<string> messages = new List<string>();

    public void clearChat()
    {
        messages.Clear();
    }
}
