using System;
using UnityEngine;

/// <summary>
/// The volumetric fog setup that a twist or effect fades in, or a device tier asks for.
/// </summary>
[Serializable]
public class VolumetricSettings
{
    public Color albedo = Color.white;
    public float density = 1f;
    public int VolumetricQuality;
    public bool AllowSsao;
}
