using System;

public partial class SettingVolumetric
{
    /// <summary>
    /// The volumetric quality index applied last; the volumetric effects read it.
    /// </summary>
    public static int AppliedQuality { get; private set; }

    public static event Action<int> VolumetricQualityApplied;

    public void ApplyVolumetricQuality()
    {
        AppliedQuality = SelectedIndex();
        VolumetricQualityApplied?.Invoke(AppliedQuality);
    }
}
