/*
 * Deactivates its own game object enableDuration seconds of game time after each enable. Enabling
 * it again restarts the timer.
 */
using Photon.Pun;
using UnityEngine;

public class DisableSelfTimer : MonoBehaviour
{
    [SerializeField] public float enableDuration = 3f;
    public float _deactivateTimeStamp;

    public void OnEnable()
    {
        _deactivateTimeStamp = Time.time + enableDuration;
    }

    public void Update()
    {
        if (Time.time >= _deactivateTimeStamp)
        {
            gameObject.SetActive(false);
        }
    }
}
