using System.Diagnostics;

/// <summary>
/// The application as it runs now: its effective settings, whether it is between scenes, and
/// where messages for the crash reports go (here, the log).
/// </summary>
public static class EffectiveApplication
{
    /// <summary>
    /// The volumes, 0 to 100 with 50 as unchanged.
    /// </summary>
    public class VolumeSettings
    {
        public int VoiceChatVolume = 50;
        public int MicrophoneVolume = 50;
    }

    /// <summary>
    /// The audio settings.
    /// </summary>
    public class AudioSettings
    {
        public readonly VolumeSettings Volume = new VolumeSettings();
    }

    /// <summary>
    /// The settings in effect.
    /// </summary>
    public class EffectiveSettings
    {
        public readonly AudioSettings Audio = new AudioSettings();
    }

    public static readonly EffectiveSettings Settings = new EffectiveSettings();

    public static bool IsTransitioning { get; set; }

    public static void CaptureMessage(string category, string message, TraceLevel level)
    {
        string text = "[" + category + "] " + message;
        switch (level)
        {
            case TraceLevel.Error:
                UnityEngine.Debug.LogError(text);
                break;
            case TraceLevel.Warning:
                UnityEngine.Debug.LogWarning(text);
                break;
            default:
                UnityEngine.Debug.Log(text);
                break;
        }
    }
}
