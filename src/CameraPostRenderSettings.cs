/*
 * ScriptableObject asset of tuning colors and numbers for camera post effects, grouped under
 * Temperature, Health and Radiation headers, with no behavior of its own.
 */
using UnityEngine;

public class CameraPostRenderSettings : ScriptableObject
{
    [Header("Temperature")]
    public Color HeatTintColor;
    public float StartHeatEffectTemperature;
    public float StartHeatBreathEffect;
    public Color ColdTintColor;
    public float StartColdEffectTemperature;

    [Header("Health")]
    public float MinHealthIntensity;
    public float MaxHealthIntensity;
    public float StartStrainAtOxygenLevel;
    public float StartHeartBeatAtHealthLevel;

    [Header("Radiation")]
    public float MinNoiseIntensity;
    public float MaxNoiseIntensity;
}
