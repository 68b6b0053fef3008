using SYSALIN;
using SYSALIN.Game;
using SYSALIN.Game.Missions;
using UI.Core;
using UI.ObjectMarker;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Fills a mission timer label from either a timer object or a wait duration behaviour. Dispose
/// detaches both of them.
/// </summary>
public partial class TimerUIUpdater
{
    public WaitDuration waitDurationBeh;
    public WaitForTimerObject waitForTimerBeh;
    public Label timerLabel;
    public bool timerObjectDriven;

    //Call this to update label on timer object mission 
    public void TimerValueChanged(float newValue)
    {
        if (timerLabel == null) return;

        // Timer objects show the raw value with one decimal, so 12.34 becomes "12.3". Otherwise
        // the cached localized mission text is shown and newValue is ignored.
        if (timerObjectDriven)
            timerLabel.text = newValue.ToString("0.0");
        else
        {
            timerLabel.text = Localize.Get(UIGameWatcher.Instance.CachedMissionTimerLocalization);
        }
    }

    //if we get destroyed, stop watching all our values cause that might cause errors or weird shit happening
    public void Dispose()
    {
        if (waitForTimerBeh != null)
            waitForTimerBeh.ValueChanged = null;
        waitForTimerBeh = null;

        if (waitDurationBeh != null)
            waitDurationBeh.ValueChanged = null;
        waitDurationBeh = null;

        countdownSchedule?.Pause();
    }
}
