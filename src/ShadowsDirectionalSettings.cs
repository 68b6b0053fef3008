/*
 * Applies the rendering quality index to a directional light's shadows. Start waits frame by frame
 * for SystemSettingsData to exist, subscribes, then applies once. Each update takes resolution and
 * softness from arrays indexed by quality.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

public class ShadowsDirectionalSettings : MonoBehaviour
{
    public Light _light;
    public HDAdditionalLightData _hdAdditionalLightData;
    public int[] _shadowResolutions;
    public int[] _softShadowFilterSamples;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator Start()
    {
        while (SystemSettingsData.Instance == null)
            yield return null;
        
        SystemSettingsData.Subscribe(UpdateSettings);
        UpdateSettings();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy() => SystemSettingsData.Unsubscribe(UpdateSettings);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateSettings()
    {
        int index = SystemSettingsData.Instance.renderingData.Quality;
        _hdAdditionalLightData.RequestShadowMapRendering();

        // Quality 0 turns off both shadows and area shadows; any other index uses soft shadows.
        // Both arrays need an entry for every quality index in use.
        _light.shadows = index == 0 ? LightShadows.None : LightShadows.Soft;
        _hdAdditionalLightData.SetShadowResolution(_shadowResolutions[index]);
        _hdAdditionalLightData.shadowSoftness = _softShadowFilterSamples[index];
        _hdAdditionalLightData.enableAreaShadow = index != 0;
    }
}
