using System;

/// <summary>
/// The voice service's connection as the HUD shows it.
/// </summary>
public static partial class VoipService
{
    public static bool Exists => Instance != null;

    /// <summary>
    /// Raised with the connection state whenever the service's connection changes; listeners are
    /// put on the service set at the time.
    /// </summary>
    public static event Action<IVoipService.VoiceChatConnectionState> OnVoipVisualStateUpdated
    {
        add
        {
            if (Instance != null) Instance.OnConnectionStateChanged += value;
        }
        remove
        {
            if (Instance != null) Instance.OnConnectionStateChanged -= value;
        }
    }

    /// <summary>
    /// The connection state as text; "Disconnected" without a service.
    /// </summary>
    public static string StatusText => (Instance?.Status ?? IVoipService.VoiceChatConnectionState.Disconnected).ToString();
}
