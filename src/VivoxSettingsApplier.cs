/*
 * Pushes the saved voice settings from StaticSettingsHolder.instance.voipMuteSettings into Vivox.
 * UpdateMuteSettings is the entry point: it clears the input-device activation flag, then applies
 * activation mode, mute, volumes and devices in that order.
 */
using System;
using Opsive.Shared.Events;
using Unity.Services.Vivox;
using UnityEngine;

public class VivoxSettingsApplier : IDisposable
{
    public void Update()
    {
        if (StaticSettingsHolder.instance == null) return;
        if (StaticSettingsHolder.instance.voipMuteSettings == null) return;
    }
    
    /// <summary>
    /// The bool argument is not read; the settings always come from the holder, so the holder and
    /// its settings must be set once VivoxCore.Instance exists.
    /// </summary>
    public void UpdateMuteSettings(bool obj)
    {
        if (VivoxCore.Instance == null) return;

        VivoxVoiceManager.Instance.IsActivatedInputDevice = false;

        var settings = StaticSettingsHolder.instance.voipMuteSettings;

        UpdateActivation(settings);

        UpdateMute(settings);
        
        UpdateVolume(settings);
        
        UpdateDevice(settings);
    }

    public void UpdateMute(VolumeSettings settings)
    {
        var isSendingAudioThreshhold = VivoxCore.Instance.IsSendingAudioThreshold;

        // The threshold is read from PlayerPrefs on every call and falls back to -20 when nothing
        // has been saved.
        var micThreshold = PlayerPrefs.GetFloat("MicThreshold", -20f);
        
        VivoxVoiceManager.Instance.SelfText.enabled = settings.micMute;
        if (isSendingAudioThreshhold)
        {
            
            // micMute is passed by ref, so SelfMute can rewrite the stored setting, and
            // BlockOtherUsersMute below receives the possibly changed value.
            VivoxVoiceManager.Instance.SelfMute(ref settings.micMute, settings.voiveSkakerPtt, micThreshold);
        }else
        {
            VivoxVoiceManager.Instance.SelfMute(ref settings.micMute);
        }
      
        VivoxVoiceManager.Instance.BlockOtherUsersMute(settings.micMute);
    }

    public void UpdateActivation(VolumeSettings settings)
    { 
        VivoxVoiceManager.Instance.VoiceActivationMode = settings.voiceChatType;
    }

    public void UpdateVolume(VolumeSettings settings)
    {
        VivoxVoiceManager.Instance.OutputDeviceVolume = settings.voiceChatVolume;
        VivoxVoiceManager.Instance.InputDeviceVolume = settings.microphoneVolume;
    }

    public void UpdateDevice(VolumeSettings settings)
    {
        // -1 means no chosen device and passes null to LogicalFind; any other value must be a
        // valid index into AvailableDevices, or the lookup throws.
        string inputDevice = settings.inputDevice == -1 ? null : VivoxCore.Instance.AudioInputDevices.AvailableDevices[settings.inputDevice].DisplayName;
        VivoxCore.Instance.AudioInputDevices.SetActiveDeviceAsync(VivoxCore.Instance.AudioInputDevices.AvailableDevices.LogicalFind(inputDevice));
        
        string outputDevice = settings.outputDevice == -1 ? null : VivoxCore.Instance.AudioOutputDevices.AvailableDevices[settings.outputDevice].DisplayName;
        VivoxCore.Instance.AudioOutputDevices.SetActiveDeviceAsync(VivoxCore.Instance.AudioOutputDevices.AvailableDevices.LogicalFind(outputDevice));
    }

    public void InputDevicesChanged()
    {
        Opsive.Shared.Events.EventHandler.ExecuteEvent(EventNames.INPUT_DEVICES_CHANGED);
    }

    public void Dispose()
    {
    }
}
