using System;
using System.Collections;
using UnityEngine;

public partial class TransitionOrbitLightAndVolumeEffects
{
    /// <summary>
    /// Runs <paramref name="onUpdate"/> once a frame with the frame's delta time, until the
    /// listeners are cleared (the next jump state change or destruction).
    /// </summary>
    public void ListenForUpdate(Action<float> onUpdate)
    {
        if (onUpdate == null)
        {
            return;
        }
        var routine = StartCoroutine(RunEachFrame(onUpdate));
        _listeners.Add(() =>
        {
            if (routine != null)
            {
                StopCoroutine(routine);
            }
        });
    }

    private IEnumerator RunEachFrame(Action<float> onUpdate)
    {
        while (true)
        {
            onUpdate(Time.deltaTime);
            yield return null;
        }
    }
}
