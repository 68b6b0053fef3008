/*
 * Fires OnTimerStart each time the object is enabled and OnTimerEnd once, enableDuration seconds
 * later, optionally disabling the script when the time runs out.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnEnableTimer : MonoBehaviour
{
    public UnityEvent OnTimerStart;
    public UnityEvent OnTimerEnd;

    [SerializeField] public float enableDuration;
    [SerializeField] public bool disableScriptOnExpire;
    public float deactivateTimeStamp;

    public void OnEnable()
    {
        // Taking the larger value means re-enabling never shortens a pending deadline; after
        // expiry the stamp is -1, so a duration of 2 at time 5 gives 7.
        deactivateTimeStamp = Mathf.Max(deactivateTimeStamp, Time.time + enableDuration);
        OnTimerStart?.Invoke();
    }
    
    public void Update()
    {
        if (deactivateTimeStamp >= 0 && deactivateTimeStamp <= Time.time)
        {
            // -1 marks the timer as spent, so the end event fires only once.
            deactivateTimeStamp = -1;
            OnTimerEnd?.Invoke();

            if(disableScriptOnExpire)
                enabled = false;
        }
    }

    public void ResetTimer()
    {
        // 0 is already past, so OnTimerEnd fires on the next Update while this component is
        // enabled.
        deactivateTimeStamp = 0;
    }
}
