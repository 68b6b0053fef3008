public partial class SettingVFXQuality
{
    /// <summary>
    /// The VFX quality index that this device's performance tier asks for.
    /// </summary>
    public static int UpdateGlobalVFXQuality()
    {
        return GameSettings.GetVFXQuality(DevicePerformance.cache.GetDevicePerformanceTier().VFXQuality);
    }
}
