using System;
using UnityEngine;

/// <summary>
/// The look of a sector's volumetric fog that a twist or effect fades in.
/// </summary>
[Serializable]
public class VolumetricSettings
{
    public Color albedo = Color.white;
    public float density = 1f;
}
