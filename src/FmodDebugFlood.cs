/*
 * Fires randomly chosen UnityEvents from Actions: InitialEventsToThrow of them in Start, then
 * EventsToThrowPerFrame every frame. Each pick is independent, so one event can fire several
 * times. A null or empty list makes both methods return without invoking anything.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Profiling;

public class FmodDebugFlood : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		try
		{
			Profiler.BeginSample("FmodDebugFlood - Start");
			if (Actions == null || Actions.Count == 0)
				return;
			for (int i = 0; i < InitialEventsToThrow; i++)
			{
				// Random.Range with ints excludes its upper bound, so the index stays within the
				// list.
				Actions[UnityEngine.Random.Range(0, Actions.Count)].Invoke();
			}
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		try
		{
			Profiler.BeginSample("FmodDebugFlood - Update");
			if (Actions == null || Actions.Count == 0)
				return;
			for (int i = 0; i < EventsToThrowPerFrame; i++)
			{
				Actions[UnityEngine.Random.Range(0, Actions.Count)].Invoke();
			}
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	public List<UnityEvent> Actions;
	public int InitialEventsToThrow = 1;
	public int EventsToThrowPerFrame = 1;
} 
