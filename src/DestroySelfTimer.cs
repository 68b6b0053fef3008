/*
 * Destroys its own game object once enableDuration seconds of game time have passed. Each enable
 * restarts the countdown.
 */
using UnityEngine;

public class DestroySelfTimer : MonoBehaviour
{
    [SerializeField] public float enableDuration = 3f;
    public float _deactivateTimeStamp;

    public void OnEnable()
    {
        CalculateDeactivationTimeStamp();
    }

    public void CalculateDeactivationTimeStamp()
    {
        _deactivateTimeStamp = Time.time + enableDuration;
    }

    /// <summary>
    /// Restarts the countdown from now: setting 5 at time 10 destroys the object at 15, whatever
    /// time had already passed.
    /// </summary>
    public void SetNewEnableDuration(float newEnableDuration)
    {
        enableDuration = newEnableDuration;
        CalculateDeactivationTimeStamp();
    }

    public void Update()
    {
        if (Time.time >= _deactivateTimeStamp)
        {
            gameObject.SafeDestroy();
        }
    }
}
