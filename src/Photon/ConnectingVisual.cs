using UnityEngine;

/// <summary>
/// The overlay shown while connecting to or hosting a room, with its status text.
/// </summary>
public class ConnectingVisual : MonoBehaviour
{
    public static ConnectingVisual Instance => MonoSingleton<ConnectingVisual>.Instance;

    /// <summary>
    /// Whether the overlay stands for hosting a room rather than joining one.
    /// </summary>
    public bool isHosting;

    public bool IsShown { get; private set; }

    public string Text { get; private set; } = string.Empty;

    public void Show() => IsShown = true;

    public void Hide() => IsShown = false;

    public void UpdateText(string text) => Text = text ?? string.Empty;
}
