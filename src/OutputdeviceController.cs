/*
 * Keeps a StringListSetting of audio output devices in step with the FMOD core system's driver
 * list. GetOutputDevices lists driver names by FMOD driver index, and Load turns a driver GUID
 * back into its current index, stores it in the setting and switches FMOD to that driver.
 * DeviceChangedCallback, which VolumeSettings registers for device list changes, walks the static
 * instances list: each controller gets a fresh name list and then re-selects the driver FMOD is
 * using, without broadcasting.
 */
using FMOD;
using FMOD.Studio;
using FMODUnity;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class OutputdeviceController
{
    public StringListSetting Setting;

    /// <summary>
    /// DeviceChangedCallback refreshes only the controllers in this list, so a controller that is
    /// never added here is not refreshed when devices change.
    /// </summary>
    public static List<OutputdeviceController> instances = new List<OutputdeviceController>();

    public List<string> GetOutputDevices()
    {
        List<string> deviceNames = new List<string>();
        RuntimeManager.CoreSystem.getNumDrivers(out var numdrivers);
        for (int i = 0; i < numdrivers; i++)
        {
            // The name buffer holds 256 characters. Driver i is appended at position i, so list
            // positions and FMOD driver indices line up.
            RuntimeManager.CoreSystem.getDriverInfo(i, out var name, 256, out var guid, out var _, out var _, out var _);
            deviceNames.Add(name);
        }

        return deviceNames;
    }

    /// <summary>
    /// The method is static and marked for the native callback so FMOD can call it from unmanaged
    /// code. It ignores all its arguments and always returns OK.
    /// </summary>
    [MonoPInvokeCallback(typeof(SYSTEM_CALLBACK))]
    public static RESULT DeviceChangedCallback(IntPtr system, SYSTEM_CALLBACK_TYPE type, IntPtr commanddata1, IntPtr commanddata2, IntPtr userdata)
    {
        foreach (OutputdeviceController instance in instances)
        {
            instance.Setting.Set(instance.GetOutputDevices());
            // The name list is rebuilt first so that the GUID lookup in Load works against the new
            // driver order. skipBroadcast makes Load store the index through SetWithoutBroadcast
            // instead of the Index setter.
            instance.Load(instance.GetCurrentOutputGUID().ToString(), skipBroadcast: true);
        }

        return RESULT.OK;
    }

    public Guid GetCurrentOutputGUID()
    {
        RuntimeManager.CoreSystem.getDriver(out var id);
        // A name length of zero fetches only the GUID of the current driver.
        RuntimeManager.CoreSystem.getDriverInfo(id, out var _, 0, out var guid, out var _, out var _, out var _);
        return guid;
    }

    /// <summary>
    /// Scans FMOD drivers in order, comparing GUIDs, and returns the first match or -1 when none
    /// matches.
    /// </summary>
    public int GetOutputDeviceIndex(Guid guid)
    {
        RuntimeManager.CoreSystem.getNumDrivers(out var numdrivers);
        for (int i = 0; i < numdrivers; i++)
        {
            RuntimeManager.CoreSystem.getDriverInfo(i, out var _, 0, out var guid2, out var _, out var _, out var _);
            UnityEngine.Debug.Log($"Index: {i} | {guid} = {guid2}");
            if (guid2 == guid)
            {
                return i;
            }
        }

        return -1;
    }

    public int GetCurrentOutputDeviceIndex()
    {
        RuntimeManager.CoreSystem.getDriver(out var id);
        RuntimeManager.CoreSystem.getDriverInfo(id, out var _, 0, out var _, out var _, out var _, out var _);
        return id;
    }

    /// <summary>
    /// Turns the chosen setting index into a GUID and goes through Load. The index is therefore
    /// resolved again by GUID and assigned through the broadcasting Index setter.
    /// </summary>
    public void Apply()
    {
        RuntimeManager.CoreSystem.getDriver(out var _);
        int index = Setting.Index;
        RuntimeManager.CoreSystem.getDriverInfo(index, out var _, 0, out var guid, out var _, out var _, out var _);
        Load(guid.ToString());
    }

    public void Load(string guid, bool skipBroadcast = false)
    {
        // Guid.Parse throws FormatException for a string that is not a GUID.
        Guid parsedGuid = Guid.Parse(guid);
        int outputDeviceIndex = GetOutputDeviceIndex(parsedGuid);
        UnityEngine.Debug.Log("Set driver by guid: " + guid + " | " + outputDeviceIndex);
        // An unknown GUID falls back to driver 0.
        if (outputDeviceIndex == -1)
        {
            outputDeviceIndex = 0;
        }

        if (skipBroadcast)
        {
            Setting.SetWithoutBroadcast(outputDeviceIndex);
        }
        else
        {
            Setting.Index = outputDeviceIndex;
        }

        RuntimeManager.CoreSystem.setDriver(outputDeviceIndex);
    }
}
