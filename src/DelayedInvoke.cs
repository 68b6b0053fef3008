/*
 * Runs Start as a coroutine: it waits delaySeconds of game time after the first enable, then
 * invokes unityEvent once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class DelayedInvoke : MonoBehaviour
{
    [SerializeField] public float delaySeconds;
    [SerializeField] public UnityEvent unityEvent;

    public IEnumerator Start()
    {
        yield return new WaitForSeconds(delaySeconds);
        unityEvent.Invoke();
    }
}
