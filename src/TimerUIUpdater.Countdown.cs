using System;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// A timer label counting down to a server time: the objective and the seconds left, a mask
/// shrinking with the time left, and a callback at the end.
/// </summary>
public partial class TimerUIUpdater
{
    public VisualElement timerMask;
    public float endTime;
    public string objectiveText;
    public Action onTimerEnded;
    public float startTime;
    public IVisualElementScheduledItem countdownSchedule;

    public TimerUIUpdater(VisualElement mask, Label label, float endServerTime, string objective, Action onEnd)
    {
        timerMask = mask;
        timerLabel = label;
        onTimerEnded = onEnd;
        ForceUpdate(endServerTime, objective);
        countdownSchedule = label?.schedule.Execute(UpdateCountdown).Every(100);
    }

    /// <summary>
    /// Counts to the new end time with the new objective.
    /// </summary>
    public void ForceUpdate(float endServerTime, string objective)
    {
        startTime = (float)PhotonNetwork.Time;
        endTime = endServerTime;
        objectiveText = objective;
        UpdateCountdown();
    }

    public void UpdateCountdown()
    {
        float left = Mathf.Max(0f, endTime - (float)PhotonNetwork.Time);
        if (timerLabel != null)
            timerLabel.text = $"{objectiveText} {Mathf.CeilToInt(left)}";
        if (timerMask != null && endTime > startTime)
            timerMask.style.width = Length.Percent(100f * left / (endTime - startTime));
        if (left <= 0f && countdownSchedule != null)
        {
            countdownSchedule.Pause();
            onTimerEnded?.Invoke();
        }
    }
}
