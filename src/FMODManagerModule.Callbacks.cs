using System;
using FMOD.Studio;

public partial class FMODManagerModule
{
    /// <summary>
    /// FMOD's notice about an instance this module plays: its source data plays from the start
    /// until it stops or fails to start.
    /// </summary>
    [FMOD.MonoPInvokeCallback(typeof(EVENT_CALLBACK))]
    public static FMOD.RESULT AudioEventCallback(EVENT_CALLBACK_TYPE type, IntPtr instance, IntPtr parameters)
    {
        if (!FMODAudioSourceData.TryGetByInstance(instance, out var data))
            return FMOD.RESULT.OK;

        switch (type)
        {
            case EVENT_CALLBACK_TYPE.STARTED:
            case EVENT_CALLBACK_TYPE.RESTARTED:
                data.IsPlaying = true;
                break;
            case EVENT_CALLBACK_TYPE.STOPPED:
            case EVENT_CALLBACK_TYPE.START_FAILED:
            case EVENT_CALLBACK_TYPE.DESTROYED:
                data.IsPlaying = false;
                break;
        }

        return FMOD.RESULT.OK;
    }
}
