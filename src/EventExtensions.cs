using System.Collections.Generic;
using System.Linq;
using FMODUnity;
using UnityEngine;
using UnityEngine.Events;

public static class EventExtensions
{
    /// <summary>
    /// Sets each nonzero global parameter's "&lt;name&gt;_Audible" to 0, then invokes the event,
    /// then restores the saved values.
    /// </summary>
    public static void InvokeWithoutSound(this UnityEvent unityEvent)
    {
        if (unityEvent == null) return;

        Lists.TTCListQueue<string, bool, float> changedParams = new(16);
        List<string> oldSO = RuntimeManager.GlobalParameterByID.Keys.ToList();
        // Listeners are held by reference so the same list can be put back after the invoke.
        List<StudioListener> oldListeners = StudioListener.Listeners;

        List<string> copiedSO = new(oldSO);
        foreach (string so in copiedSO)
        {
            // Parameters that are invalid or already zero are skipped and not restored.
            if (RuntimeManager.GlobalParameterByID[so].ParameterID.IsInvalid() || RuntimeManager.GlobalParameterByID[so].Value == 0)
                continue;

            string audibleString = InlineString.Create(32).Append(so).Append("_Audible").ToString();
            float temp = RuntimeManager.GlobalParameterByID[so].Value;
            RuntimeManager.StudioSystem.setParameterByNameWithLabel(audibleString, "0");
            //When we remove the StudioListener, if the parameter is then referenced again, it throws an error.
            //So, we remove it from the parameter so that when we add it back in we re-add the listener.
            foreach (StudioListener sl in oldListeners)
            {
                sl.parameter = null;
            }
            // An empty list stands in while the event runs, so no listener is active during the
            // invoke.
            StudioListener.Listeners = new List<StudioListener>();

            changedParams.Enqueue(audibleString, true, temp);
        }

        unityEvent.Invoke();

        // Restores each saved numeric value directly.
        foreach ((string str, bool wasChanged, float value) in changedParams)
        {
            if (wasChanged)
                RuntimeManager.StudioSystem.setParameterByName(str, value);
        }

        // Re-linking parameter names re-adds the listeners that were detached above.
        foreach (StudioListener sl in oldListeners)
        {
            sl.parameter = sl.parameterName;
        }
        StudioListener.Listeners = oldListeners;
    }


    /// <summary>
    /// Same sequence as the non-generic overload, but forwards val to the event.
    /// </summary>
    public static void InvokeWithoutSound<T>(this UnityEvent<T> unityEvent, T val)
    {
        if (unityEvent == null) return;

        Lists.TTCListQueue<string, bool, float> changedParams = new(16);
        List<string> oldSO = RuntimeManager.GlobalParameterByID.Keys.ToList();
        List<StudioListener> oldListeners = StudioListener.Listeners;

        List<string> copiedSO = new(oldSO);
        foreach (string so in copiedSO)
        {
            if (RuntimeManager.GlobalParameterByID[so].ParameterID.IsInvalid() || RuntimeManager.GlobalParameterByID[so].Value == 0)
                continue;

            string audibleString = InlineString.Create(32).Append(so).Append("_Audible").ToString();
            float temp = RuntimeManager.GlobalParameterByID[so].Value;
            RuntimeManager.StudioSystem.setParameterByNameWithLabel(audibleString, "0");
            //When we remove the StudioListener, if the parameter is then referenced again, it throws an error.
            //So, we remove it from the parameter so that when we add it back in we re-add the listener.
            foreach (StudioListener sl in oldListeners)
            {
                sl.parameter = null;
            }
            StudioListener.Listeners = new List<StudioListener>();

            changedParams.Enqueue(audibleString, true, temp);
        }

        unityEvent.Invoke(val);

        foreach ((string str, bool wasChanged, float value) in changedParams)
        {
            if (wasChanged)
                RuntimeManager.StudioSystem.setParameterByName(str, value);
        }

        foreach (StudioListener sl in oldListeners)
        {
            sl.parameter = sl.parameterName;
        }
        StudioListener.Listeners = oldListeners;
    }
}
