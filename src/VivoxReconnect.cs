/*
 * Retries Vivox networking after a delay taken from intervals. StartReconnect launches a coroutine
 * on coroutineObject, which waits, enables networking and advances intervalCounter. Recovered
 * resets the counter and stops coroutineObject's coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Unity.Services.Vivox;
using UnityEngine;

public class VivoxReconnect : IDisposable
{
    public MonoBehaviour coroutineObject;
    public float[] intervals;
    public int intervalCounter = 0;

    public void StartReconnect()
    {
        coroutineObject.StartCoroutine(ReconnectCoroutine());
    }

    public void Recovered()
    {
        if(coroutineObject == null) return;
         
        intervalCounter = 0;
        coroutineObject.StopAllCoroutines();
    }

    public void Reconnect()
    {
        VivoxCore.Instance.EnableNetworking();
    }

    public void Dispose()
    {
        Recovered();
    }

    public IEnumerator ReconnectCoroutine()
    {
        yield return new WaitForSecondsRealtime(intervals[intervalCounter]);
        VivoxCore.Instance.EnableNetworking();
        intervalCounter++;
        // The counter is clamped to the last index, so with intervals {1, 5, 10} successive runs
        // wait 1, 5, 10 and then 10 seconds again; intervals must not be empty.
        intervalCounter = Mathf.Min(intervals.Length - 1, intervalCounter);
    }
}
