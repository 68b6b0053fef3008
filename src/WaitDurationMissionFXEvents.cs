/*
 * Adds a one-time early warning on top of the observed mission's start and end events. When the
 * mission starts, its first WaitDuration behaviour is kept. Each OnTimerChanged call then fires
 * OnEarlyWarningToMissionEnd with fTimer once fTimer drops to EarlyWarningToMissionEnd or below.
 * The mission's end clears both the flag and the behaviour.
 */
using System.Linq;
using SYSALIN.Game.Missions;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Events;

public class WaitDurationMissionFXEvents : MissionFXEvents
{
    public int EarlyWarningToMissionEnd;
    public UnityEvent<float> OnEarlyWarningToMissionEnd;
    public bool earlyWarningGiven = false;

    public WaitDuration observedMission;

    public override void OnMissionStarted(Mission mission)
    {
        observedMission = mission.BehaviourStates?.Select(state => state.Behaviour).OfType<WaitDuration>().FirstOrDefault();
    }

    public override void OnMissionEnded(Mission mission)
    {
        earlyWarningGiven = false;
        observedMission = null;
    }

    public void OnTimerChanged(float time)
    {
        if (earlyWarningGiven == false)
        {
            if (observedMission != null && observedMission.Data != null)
            {
                if (observedMission.fTimer <= EarlyWarningToMissionEnd)
                {
                    earlyWarningGiven = true;
                    OnEarlyWarningToMissionEnd.Invoke(observedMission.fTimer); 
                }
            }
        }
    }
}
