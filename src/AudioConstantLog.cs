/*
 * Records the last FMOD result code assigned to it and counts calls and non-OK results. Every
 * getter, setter and SetResult opens a profiler sample that its finally block closes, even when
 * the body throws.
 */
using System;
using System.Runtime.CompilerServices;
using FMOD;
using UnityEngine.Profiling;

public class AudioConstantLog
{
	public RESULT result;
	public uint counter;
	public string msg;
	public Action onErrorCallback;
	/// <summary>
	/// Raised only through the Result setter, for any value other than RESULT.OK; writing the
	/// result field directly leaves it unchanged.
	/// </summary>
	public uint errorCounter;
	public RESULT Result
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("AudioConstantLog - Result - get");
				return result;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			try
			{
				Profiler.BeginSample("AudioConstantLog - Result - set");
				result = value;
				if (value != RESULT.OK)
					++errorCounter;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	public uint Counter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("AudioConstantLog - Counter - get");
				return counter;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			try
			{
				Profiler.BeginSample("AudioConstantLog - Counter - set");
				counter = value;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetResult(RESULT r)
	{
		try
		{
			Profiler.BeginSample("AudioConstantLog - SetResult");
			// Going through both properties updates all counters. For example, with counter 4 and
			// errorCounter 1, SetResult with a non-OK code leaves 5 and 2. Assigning Result alone
			// changes errorCounter but not counter.
			Result = r;
			++Counter;
		}
		finally
		{
			Profiler.EndSample();
		}
	}
}
