using SYSALIN.Game.Missions;
using UnityEngine.UIElements;

/// <summary>
/// A timer label of a mission list entry, fed by the entry's behaviour when it is a timer.
/// </summary>
public partial class TimerUIUpdater
{
    /// <summary>
    /// Binds the entry's timer label ("mission-behaviour__timer") to the behaviour: a timer object drives it
    /// with its value, a wait duration with the localized mission timer text. Other behaviours
    /// leave the label alone.
    /// </summary>
    public TimerUIUpdater(MissionBehaviour missionBehaviour, StateVE behaviourEntry)
    {
        timerLabel = behaviourEntry?.Q<Label>(className: "mission-behaviour__timer");

        if (missionBehaviour is WaitForTimerObject timerObject)
        {
            waitForTimerBeh = timerObject;
            timerObjectDriven = true;
            timerObject.ValueChanged += TimerValueChanged;
        }
        else if (missionBehaviour is WaitDuration waitDuration)
        {
            waitDurationBeh = waitDuration;
            timerObjectDriven = false;
            waitDuration.ValueChanged += TimerValueChanged;
        }
    }
}
