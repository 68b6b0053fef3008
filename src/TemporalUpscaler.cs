using UnityEngine;

/// <summary>
/// The camera's temporal anti-aliasing and upscaling pass: which upscaler it uses ("NONE", "FSR3",
/// "DLSS"), as the graphics settings switch it.
/// </summary>
public class TemporalUpscaler : MonoBehaviour
{
    public string UpscaleMethod = "NONE";

    public void SwitchUpscaleMethod(string method)
    {
        UpscaleMethod = method;
    }
}
