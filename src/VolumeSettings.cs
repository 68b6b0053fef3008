/*
 * Audio settings built on SettingsBase: six base-class volume sliders are driven into FMOD VCAs,
 * alongside list settings for immersive effect intensity, voice activation and devices. The
 * constructor binds the base volume settings to this instance and creates the extra settings.
 * Initialize loads every SettingFunction, registers OutputdeviceController.DeviceChangedCallback
 * for FMOD device list changes and pushes the volumes to FMOD. Load and Save copy volumes as Power
 * values and the enum choices as indices, together with every SettingFunction.
 */
using FMOD;
using FMOD.Studio;
using FMODUnity;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class VolumeSettings : SettingsBase
{
    public enum EImmersiveEffectIntensity
    {
        LOW,
        MEDIUM,
        HIGH
    }

    public enum VoiceActivationMethod
    {
        VoiceActivated,
        PushToTalk
    }

    /// <summary>
    /// FMOD Studio paths: "bus:/" addresses the master bus, and the "vca:/" entries name VCAs.
    /// </summary>
    public const string FmodMasterBusPath = "bus:/";

    public const string FmodVcaMissionSpeechPath = "vca:/MissionSpeech";

    public const string FmodVcaPlayerEmotesPath = "vca:/PlayerEmotes";

    public const string FmodVcaMusicPath = "vca:/Music";

    public const string FmodVcaSfxPath = "vca:/SFX";

    public const string FmodVcaAmbiencePath = "vca:/Ambience";

    public const string FmodVcaVoiceChatPath = "vca:/VoiceChat";

    public EnumListSetting<EImmersiveEffectIntensity> ImmersiveEffectIntensity;

    public EnumListSetting<VoiceActivationMethod> VoipActivation;

    public StringListSetting InputDevice;

    public StringListSetting OutputDevice;

    public bool _isVoipServiceInitialized;

    /// <summary>
    /// The Range attribute limits this to 0..1 in the inspector.
    /// </summary>
    [Range(0f, 1f)]
    public float VoiceChatVolumeAt100Percent;

    /// <summary>
    /// Three values, as many as EImmersiveEffectIntensity has members.
    /// </summary>
    public float[] ImmersiveVoiceValues = new float[3] { 0.2f, 0.4f, 1f };

    public OutputdeviceController outputDeviceController = new OutputdeviceController();

    public VolumeSettings()
    {
        // Each base-class volume setting is pointed at this instance before the new settings are
        // created with this instance as owner.
        base.MusicVolumeSetting._instance = this;
        base.SoundFxVolumeSetting._instance = this;
        base.AmbianceVolumeSetting._instance = this;
        base.VoipVolumeSetting._instance = this;
        base.MissionVolumeSetting._instance = this;
        base.EmoteWheelVolumeSetting._instance = this;
        ImmersiveEffectIntensity = new EnumListSetting<EImmersiveEffectIntensity>(this);
        VoipActivation = new EnumListSetting<VoiceActivationMethod>(this);
        InputDevice = new StringListSetting(this);
        OutputDevice = new StringListSetting(this);
    }

    public override void Initialize()
    {
        foreach (SettingFunction setting in Settings)
        {
            setting.Load();
        }

        // FMOD calls this static method on DEVICELISTCHANGED, and it refreshes every controller in
        // OutputdeviceController.instances.
        RuntimeManager.CoreSystem.setCallback(OutputdeviceController.DeviceChangedCallback, SYSTEM_CALLBACK_TYPE.DEVICELISTCHANGED);
        // Volumes are pushed to FMOD only after every SettingFunction has loaded.
        ApplyVolumeSettings();
    }

    public override void OnApplySettings()
    {
        foreach (SettingFunction setting in Settings)
        {
            setting.ApplySetting();
        }
    }

    public void ApplyVolumeSettings()
    {
        SetVCAVolumeWithSlider(MusicVolumeSetting);
        SetVCAVolumeWithSlider(SoundFxVolumeSetting);
        // Ambience passes an extra 0.75 argument to SetVCAVolumeWithSlider, unlike the other
        // sliders.
        SetVCAVolumeWithSlider(AmbianceVolumeSetting, 0.75f);
        SetVCAVolumeWithSlider(VoipVolumeSetting);
        SetVCAVolumeWithSlider(MissionVolumeSetting);
        SetVCAVolumeWithSlider(EmoteWheelVolumeSetting);
    }

    public void SetVCAVolume(string path, float value)
    {
        VCA vCA = RuntimeManager.GetVCA(path);
        vCA.setVolume(value);
    }

    public void SetBusVolume(string path, float value)
    {
        Bus bus = RuntimeManager.GetBus(path);
        bus.setVolume(value);
    }

    public void SetParameterByName(string name, float value)
    {
        RuntimeManager.StudioSystem.setParameterByName(name, value);
    }

    public int GetCurrentOutputDeviceIndex()
    {
        return outputDeviceController.GetCurrentOutputDeviceIndex();
    }

    public override void LoadFromPlayerPrefs()
    {
        // Re-seats the current indices without broadcasting.
        ImmersiveEffectIntensity.SetWithoutBroadcast(ImmersiveEffectIntensity.Index);
        VoipActivation.SetWithoutBroadcast(VoipActivation.Index);
        InputDevice.SetWithoutBroadcast(InputDevice.Index);
    }

    public override void DeletePlayerPrefs()
    {
        base.DeletePlayerPrefs();
        // Resets intensity to MEDIUM (1) and voice activation to VoiceActivated (0) without
        // broadcasting.
        ImmersiveEffectIntensity.SetWithoutBroadcast(1);
        VoipActivation.SetWithoutBroadcast(0);
        SetAsMemento();
    }

    public override void Load(SettingsModel settingsModel)
    {
        base.MusicVolumeSetting.Power = settingsModel.MusicVolume;
        base.SoundFxVolumeSetting.Power = settingsModel.SfxVolume;
        base.AmbianceVolumeSetting.Power = settingsModel.AmbienceVolume;
        base.VoipVolumeSetting.Power = settingsModel.VoiceChatVolume;
        base.MissionVolumeSetting.Power = settingsModel.MissionSpeechVolume;
        base.EmoteWheelVolumeSetting.Power = settingsModel.PlayerEmotesVolume;
        ImmersiveEffectIntensity.Index = settingsModel.ImmersiveEffectIntensity;
        VoipActivation.Index = settingsModel.VoipActivation;
        // SettingFunctions load after the volumes and enum indices are set.
        foreach (SettingFunction setting in Settings)
        {
            setting.Load(settingsModel);
        }
    }

    public override void Save(SettingsModel settingsModel)
    {
        // On save the order is reversed: SettingFunctions write first, then the volumes and enum
        // indices.
        foreach (SettingFunction setting in Settings)
        {
            setting.Save(settingsModel);
        }

        settingsModel.MusicVolume = base.MusicVolumeSetting.Power;
        settingsModel.SfxVolume = base.SoundFxVolumeSetting.Power;
        settingsModel.AmbienceVolume = base.AmbianceVolumeSetting.Power;
        settingsModel.VoiceChatVolume = base.VoipVolumeSetting.Power;
        settingsModel.MissionSpeechVolume = base.MissionVolumeSetting.Power;
        settingsModel.PlayerEmotesVolume = base.EmoteWheelVolumeSetting.Power;
        settingsModel.ImmersiveEffectIntensity = ImmersiveEffectIntensity.Index;
        settingsModel.VoipActivation = VoipActivation.Index;
    }

    public List<string> GetInputDevices()
    {
        return new List<string>();
    }

    public int GetInputDeviceIndex(string name)
    {
        return -1;
    }

    public void VoipServiceInitialized()
    {
        // Nothing in this class sets the flag back to false.
        _isVoipServiceInitialized = true;
    }
}
