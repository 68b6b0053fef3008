using System;
using UnityEngine.Playables;

/// <summary>
/// Hears one named marker of a timeline and calls back on it: OnCallback on the first time the
/// marker is reached, OnCallbackSecondEncountered on the second; the count starts again after that.
/// </summary>
public class MarkerCallBackEncoder : INotificationReceiver
{
    public string markerName;

    public Action OnCallback;

    public Action OnCallbackSecondEncountered;

    public int encounters;

    public void OnNotify(Playable origin, INotification notification, object context)
    {
        if (notification != null && notification.id.ToString() == markerName)
        {
            Encounter();
        }
    }

    /// <summary>
    /// The marker was reached.
    /// </summary>
    public void Encounter()
    {
        encounters++;
        if (encounters == 1)
        {
            OnCallback?.Invoke();
        }
        else
        {
            encounters = 0;
            OnCallbackSecondEncountered?.Invoke();
        }
    }
}
