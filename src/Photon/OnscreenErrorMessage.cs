using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An error message shown on screen for a while, by localization key with its arguments.
/// </summary>
public class OnscreenErrorMessage : MonoBehaviour
{
    public static OnscreenErrorMessage Instance => MonoSingleton<OnscreenErrorMessage>.Instance;

    public string Key { get; private set; }
    public Dictionary<string, string> Arguments { get; private set; } = new Dictionary<string, string>();

    /// <summary>
    /// The time (unscaled) until which the message stays.
    /// </summary>
    public float ShownUntil { get; private set; }

    public bool IsShown => Key != null && Time.unscaledTime < ShownUntil;

    public void ShowErrorMessage(string key, Dictionary<string, string> arguments, float duration)
    {
        Key = key;
        Arguments = arguments ?? new Dictionary<string, string>();
        ShownUntil = Time.unscaledTime + duration;
        Debug.LogWarning($"Error shown: {key}");
    }
}
