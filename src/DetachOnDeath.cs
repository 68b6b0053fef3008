/*
 * On disable, which includes destruction, unparents each listed object and gives it a
 * DestroyAfterTime whose time is destroyTimerDuration.
 */
using UnityEngine.Events;
using UnityEngine;

public class DetachOnDeath : MonoBehaviour
{
    [SerializeField]
    public GameObject[] detachThese;
    [SerializeField]
    public float destroyTimerDuration;

    public void OnDisable()
    {
        foreach (var go in detachThese)
        {
            go.transform.parent = null;
            go.AddComponent<DestroyAfterTime>().time = destroyTimerDuration;
        }
    }
}
