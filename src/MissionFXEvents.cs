/*
 * Fires inspector events when one chosen mission starts or ends, listening to the static
 * MissionProvider lists from Start until OnDestroy. Each callback compares the mission's asset
 * with the ObservedMission reference. On a match, it calls the virtual hook before invoking the
 * UnityEvent, so a subclass's state is ready by the time listeners run.
 */
using SYSALIN.Game.Missions;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Events;

public class MissionFXEvents : MonoBehaviour
{
    [MissionDataRef]
    public ScriptableObjectRef ObservedMission;

    public UnityEvent OnObservedMissionStarted;
    public UnityEvent OnObservedMissionEnded;

    public void Start()
    {
        MissionProvider.missionStartedListeners += MissionStarted;
        MissionProvider.missionEndedListeners += MissionEnded;
    }

    public void OnDestroy()
    {
        MissionProvider.missionStartedListeners -= MissionStarted;
        MissionProvider.missionEndedListeners -= MissionEnded;
    }

    public void MissionStarted(Mission mission)
    {
        if (mission.Asset == ObservedMission.Target())
        {
            OnMissionStarted(mission);
            OnObservedMissionStarted.Invoke();
        }
    }
    
    public virtual void OnMissionStarted(Mission mission)
    {
    }
    
    public void MissionEnded(Mission mission, MissionResult missionResult)
    {
        if (mission.Asset == ObservedMission.Target())
        {
            OnMissionEnded(mission);
            OnObservedMissionEnded.Invoke();
        }
    }
    
    public virtual void OnMissionEnded(Mission mission)
    {
    }
}
