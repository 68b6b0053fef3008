/// <summary>
/// GameSettings' conversions of a device tier's qualities into option indices of the settings lists.
/// </summary>
public partial class GameSettings
{
    public static int GetShadowCascades(int shadowQuality) => ToIndex(shadowQuality);

    public static int GetTextureQuality(int textureQuality) => ToIndex(textureQuality);

    public static int GetVFXQuality(int vfxQuality) => ToIndex(vfxQuality);

    public static int GetVolumetricQuality(int volumetricQuality) => ToIndex(volumetricQuality);

    public static int GetUpscalingType(int upscalingType) => ToIndex(upscalingType);

    public static int GetUpscalingQuality(int upscalingQuality) => ToIndex(upscalingQuality);

    private static int ToIndex(int quality) => quality < 0 ? 0 : quality;
}
