using System;

/// <summary>
/// The volumetric fog setup that an effect or a device tier asks for.
/// </summary>
[Serializable]
public class VolumetricSettings
{
    public int VolumetricQuality;
    public bool AllowSsao;
}
