using System;

/// <summary>
/// The graphics settings a class of device starts with: each quality is the index of its option in
/// the settings list, and the tier applies to devices with at least MinGraphicsMemory MB of video
/// memory.
/// </summary>
[Serializable]
public class DevicePerformanceTier : DevicePerformanceTierBase
{
    public string Name;
    public int MinGraphicsMemory;
    public int ShadowQuality;
    public int TextureQuality;
    public int VFXQuality;
    public int UpscalingType;
    public int UpscalingQuality;
    public VolumetricSettings VolumetricSettings = new VolumetricSettings();
    public UnityEngine.Resolution DefaultRenderResolution;
    public int DefaultRefreshRateIndex;
    public ScreenSettings ScreenSettings = new ScreenSettings();
}
