/*
 * Sets the SkipAhead trigger on an animator whenever the referenced mission asset starts,
 * listening to MissionProvider from OnEnable. The trigger hash is computed once and shared.
 */
using UnityEngine;
using UnityEngine.Events;
using SYSALIN.Game.Missions;
using ResourceAssets;

public class SurvivorSkipAheadFXEvent : MonoBehaviour
{   
        
    [MissionDataRef]
    public ScriptableObjectRef SurviveWaveMission;
    public Animator Animator;

    public static readonly int SkipAhead = Animator.StringToHash("SkipAhead");

    public void OnEnable()
    {
        MissionProvider.missionStartedListeners += DoSkipAheadFX;
    }
    
    public void DoSkipAheadFX(Mission mission)
    {
        if (mission.Asset == SurviveWaveMission.Target())
        {
            Animator.SetTrigger(SkipAhead);
        }   
    }
}
