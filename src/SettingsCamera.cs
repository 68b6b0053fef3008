/*
 * Applies graphics settings to an HDRP camera and keeps each enabled instance in a static list. It
 * turns on custom frame-setting overrides for shadows, exposure, light probes and decals. It
 * switches dynamic resolution in the pipeline settings from MinScreenPct. When an FSR3_HDRP
 * component is present, it also pushes the screen percentage range and the streak full-screen pass
 * to it. Start applies settings once and, a frame later, arranges to read the starting
 * percentages. RenderPipelineSettingChange writes edited pipeline settings back when disposed.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using System.Collections.Generic;
using IngameDebugConsole;
using Opsive.UltimateCharacterController.Camera;

[RequireComponent(typeof(HDAdditionalCameraData))]
public class SettingsCamera : MonoBehaviour
{
    /// <summary>
    /// OnEnable adds each instance and OnDisable or OnDestroy remove it; the Contains checks keep
    /// out duplicates.
    /// </summary>
    public static List<SettingsCamera> m_settingsCameras = new List<SettingsCamera>();

    private HDAdditionalCameraData _cameraData;
    private FrameSettings _frameSettings;
    private FrameSettingsOverrideMask _frameSettingsOverrideMask;
    private FSR3_HDRP _fsr3Hdrp;
    private float _startingMinScreenPct;
    private float _startingMaxScreenPct;

    public static void SetTerminalModeEnabled(bool enabled)
    {
        // Iterates a copy because disabling a camera runs OnDisable, which removes it from the
        // list; walking the live list would throw on that change.
        foreach (SettingsCamera camera in new List<SettingsCamera>(m_settingsCameras))
        {
            camera.enabled = !enabled;
        }
    }

    public void OnEnable()
    {
        _cameraData = gameObject.GetComponent<HDAdditionalCameraData>();
        _fsr3Hdrp = this.GetComponent<FSR3_HDRP>();

        if (_fsr3Hdrp != null)
        {
            // The starting percentages are read only once the FSR3 component reports it is enabled
            // on a later frame.
            RSToggleWrapper.OnEnableNextFrame(_fsr3Hdrp, () => 
            {
                ReadStartingScreenPercentage();
            });
        }

        if(m_settingsCameras.Contains(this) == false)
            m_settingsCameras.Add(this);
    }

    public void OnDisable()
    {
        if(m_settingsCameras.Contains(this))
            m_settingsCameras.Remove(this);
    }

    public void OnDestroy()
    {
        if (m_settingsCameras.Contains(this))
            m_settingsCameras.Remove(this);
    }

    public System.Collections.IEnumerator Start()
    {
        OnSettingsChanged();

        yield return null;

        if (_fsr3Hdrp != null)
        {
            RSToggleWrapper.OnEnableNextFrame(_fsr3Hdrp, () =>
            {
                ReadStartingScreenPercentage();
            });
        }
    }

    public void OnSettingsChanged()
    {
        // Skips calls made before OnEnable has fetched the camera data.
        if (_cameraData == null) return;

        ApplyChangesToProjectSettings();
        if (_fsr3Hdrp != null)
        {
            ApplyScreenPercentage(GameSettingsService.Settings.GraphicsSettings.GetSettingToFloat("MinScreenPct"), GameSettingsService.Settings.GraphicsSettings.GetSettingToFloat("MaxScreenPct"));
        }
    }

    public void ApplyChangesToProjectSettings()
    {
        ApplyRenderPipelineSettings();
        if(_fsr3Hdrp!=null){
        // The streak pass turns on when either setting equals 1, and it is touched only when FSR3
        // is present.
        ApplyStreaksFullScreenPass(GameSettingsService.Settings.GraphicsSettings.GetSettingToInt("KinoStreaksActive") == 1 || GameSettingsService.Settings.GraphicsSettings.GetSettingToInt("PostProcessKinoStreaks") == 1);
        }
    }

    public void ApplyRenderPipelineSettings()
    {
        // Dispose runs at the end of the using block and writes currentPipeline back through
        // UpdateSettings, so the edits below take effect.
        using (RenderPipelineSettingChange change = new RenderPipelineSettingChange())
        {
            change.currentPipeline = RenderPipelineManager.currentPipeline.GetRenderPipelineSettings();
            // Dynamic resolution turns on whenever the minimum screen percentage is below 100: 75
            // enables it and 100 disables it.
            change.currentPipeline.dynamicResolutionSettings.enabled = GameSettingsService.Settings.GraphicsSettings.GetSettingToInt("MinScreenPct") < 100;

            // Marks these fields as overridden by the camera, so the camera's custom frame
            // settings decide them.
            _cameraData.customRenderingSettings = true;
            _frameSettingsOverrideMask.mask[(uint)FrameSettingsField.Shadowmask] = true;
            _frameSettingsOverrideMask.mask[(uint)FrameSettingsField.ContactShadows] = true;
            _frameSettingsOverrideMask.mask[(uint)FrameSettingsField.Shadow] = true;
                    
            _frameSettingsOverrideMask.mask[(uint)FrameSettingsField.ExposureControl] = true;
            _frameSettingsOverrideMask.mask[(uint)FrameSettingsField.LightProbeSystem] = true;
                
            _frameSettingsOverrideMask.mask[(uint)FrameSettingsField.DecalLayers] = true;
                
            _frameSettingsOverrideMask.mask[(uint)FrameSettingsField.Decals] = true;

            // The mask is a struct, so it must be assigned back for the camera to see the changes.
            _cameraData.renderingPathCustomFrameSettingsOverrideMask = _frameSettingsOverrideMask;
        }
    }

    public void ApplyStreaksFullScreenPass(bool active)
    {
        if (_fsr3Hdrp != null)
        {
            _fsr3Hdrp.settings.enableFullScreenPass = active;
        }
    }

    public void ApplyScreenPercentage(float minScreenPct, float maxScreenPct)
    {
        if (_fsr3Hdrp != null)
        {
            _fsr3Hdrp.minScreenPercentage = minScreenPct;
            _fsr3Hdrp.maxScreenPercentage = maxScreenPct;
        }
        else
        {
            // Without FSR3, the scaler returns the stored starting minimum plus maximum, divided
            // by SSSettings.ScreenPercentageDivisor, as a percentage, and the arguments are not
            // used. The OnSettingsChanged call below does not recurse, because without FSR3 it
            // never calls this method.
            DynamicResolutionHandler.SetDynamicResScaler(() => (_startingMinScreenPct + _startingMaxScreenPct) / SSSettings.ScreenPercentageDivisor, DynamicResScalePolicyType.ReturnsPercentage);
            OnSettingsChanged();
        }
    }

    /// <summary>
    /// Enables dynamic resolution in the camera's custom frame settings and sets its upsampler
    /// schedule. The mask edits stay in the field until ApplyRenderPipelineSettings assigns it to
    /// the camera.
    /// </summary>
    public void ChangeInjectionPoint(DynamicResolutionHandler.UpsamplerScheduleType injectionPoint)
    {
        _cameraData.customRenderingSettings = true;
        _frameSettingsOverrideMask.mask[(uint)FrameSettingsField.DynamicResolutionTypeMask] = true;
        _frameSettingsOverrideMask.mask[(uint)FrameSettingsField.DynamicResolution] = true;
        _cameraData.renderingPathCustomFrameSettings.SetDynamicResMask(injectionPoint, true);
        _cameraData.renderingPathCustomFrameSettings.SetEnabled(FrameSettingsField.DynamicResolution, true);
    }

    public void ReadStartingScreenPercentage()
    {
        _startingMinScreenPct = GameSettingsService.Settings.GraphicsSettings.GetSettingToFloat("MinScreenPct");
        _startingMaxScreenPct = GameSettingsService.Settings.GraphicsSettings.GetSettingToFloat("MaxScreenPct");
    }
}

/// <summary>
/// Holds pipeline settings for editing, and Dispose pushes them to the current HDRP pipeline, so it
/// belongs in a using block.
/// </summary>
public class RenderPipelineSettingChange : System.IDisposable
{
    public RenderPipelineSettings currentPipeline;

    public void Dispose()
    {
        RenderPipelineManager.currentPipeline.UpdateSettings(currentPipeline);
    }
}
