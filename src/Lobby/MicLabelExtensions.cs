using UnityEngine.UIElements;

/// <summary>
/// The microphone label of a lobby row: ready (unmuted) or not, and active (speaking) or not.
/// </summary>
public static class MicLabelExtensions
{
    public const string MIC_READY = "mic-ready";
    public const string MIC_ACTIVE = "mic-active";

    public static void SetMicReady(this Label label, bool ready) => label?.EnableInClassList(MIC_READY, ready);

    public static void SetMicActive(this Label label, bool active) => label?.EnableInClassList(MIC_ACTIVE, active);
}
