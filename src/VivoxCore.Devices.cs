using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity.Services.Vivox;

/// <summary>
/// The audio devices side of VivoxCore: the microphones Vivox offers and the outputs, each with
/// the one in use, and whether the microphone sends by level.
/// </summary>
public partial class VivoxCore
{
    /// <summary>
    /// True while the microphone sends only above the level threshold (voice activation).
    /// </summary>
    public bool IsSendingAudioThreshold { get; set; }

    public VivoxAudioDevices AudioInputDevices { get; } = new VivoxAudioDevices(true);
    public VivoxAudioDevices AudioOutputDevices { get; } = new VivoxAudioDevices(false);
}

/// <summary>
/// One audio device as the settings list it: its shown name and the Vivox device behind it.
/// </summary>
public class VivoxAudioDevice
{
    public string DisplayName;
    public VivoxInputDevice InputDevice;
}

/// <summary>
/// A list of audio devices, searchable by shown name.
/// </summary>
public class VivoxAudioDeviceList : List<VivoxAudioDevice>
{
    /// <summary>
    /// The device with that name; null (the system default) for a null or unknown name.
    /// </summary>
    public VivoxAudioDevice LogicalFind(string displayName) =>
        displayName == null ? null : this.FirstOrDefault(device => device.DisplayName == displayName);
}

/// <summary>
/// The microphones or the outputs: those Vivox offers now and the one in use (null for the
/// system default).
/// </summary>
public class VivoxAudioDevices
{
    public readonly bool IsInput;
    public VivoxAudioDevice ActiveDevice { get; private set; }

    public VivoxAudioDevices(bool isInput)
    {
        IsInput = isInput;
    }

    public VivoxAudioDeviceList AvailableDevices
    {
        get
        {
            var list = new VivoxAudioDeviceList();
            if (IsInput)
            {
                foreach (var device in VivoxService.Instance.AvailableInputDevices)
                    list.Add(new VivoxAudioDevice { DisplayName = device.DeviceName, InputDevice = device });
            }
            return list;
        }
    }

    public Task SetActiveDeviceAsync(VivoxAudioDevice device)
    {
        ActiveDevice = device;
        if (IsInput && device?.InputDevice != null)
            return VivoxService.Instance.SetInputDeviceAsync(device.InputDevice);
        return Task.CompletedTask;
    }
}
