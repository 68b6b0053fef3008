using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FMOD;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.Profiling;
using Debug = UnityEngine.Debug;

public class AudioToFmod : MonoBehaviour
{
	public FMOD.Studio.EventInstance FmodEvent
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("AudioToFmod - FmodEvent - get");
				return fmodEvent;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	public event Action<FMOD.Studio.EventInstance> EventMade;
	public event Action<bool> IsSpeakingToggled;
	public event Action ErrorOccured;
	public bool IsEventMade
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("AudioToFmod - IsEventMade - get");
				return fmodEvent.isValid();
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
				Profiler.BeginSample("AudioToFmod - IsEventMade - set");
				if (EventMade != null)
					EventMade(FmodEvent);
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	public const float DRIFT_CORRECTION_PERCENTAGE = 0.5f;

	public string EventName;
	public int SAMPLE_SIZE_LIMIT = 1024;
	public uint SampleBufferSize;

	public int LatencyMS = 50;
	public int DriftMS = 1;
	public bool isSpeaking;
	public float ActivationTreshhold = 0.0003f;
	public CREATESOUNDEXINFO soundInfo;
	public int systemSampleRate;
	public FMOD.Studio.EVENT_CALLBACK audioCallback;
	public FMOD.Studio.EventInstance fmodEvent;
	public FMOD.Sound mSound;
	public FMOD.RESULT createSoundResult;
	public FMOD.RESULT lastResult;
	public List<float> loadedSamples;
	public int mChannels;
	public uint writeSampleIndex;
	public uint targetLatencySamples;
	public bool started;
	public FMOD.Channel voiceChannel;
	public float sum = 0;
	public float speakingCooldownTime = 0.15f;
	public uint lastReadPosition;
	public uint latencyTreshholdSamples;
	public float FrequencySpeedup = 1.03f;
	public float SuperFrequencySpeedup = 1.015f;
	public float FrequencySlowdown = 0.99f;
	public float SuperFrequencySlowdown = 0.9985f;
	public uint ReadIndex
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("AudioToFmod - ReadIndex - get");
				if (voiceChannel.handle == IntPtr.Zero)
					return 0u;
				uint result;
				lastResult = voiceChannel.getPosition(out result, TIMEUNIT.PCM);
				if (lastResult != RESULT.OK)
					ErrorLogged();
				return result;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	public AudioConstantLog channelGroupLog;
	public AudioConstantLog createSoundLog;
	public AudioConstantLog getReadPosition;
	public AudioConstantLog lockingLog;
	public AudioConstantLog soundLog;
	public bool error;
	public int actualLatencySamples;
	public uint WriteIndex
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("AudioToFmod - WriteIndex - get");
				return writeSampleIndex;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake()
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - Awake");
			actualLatencySamples = 0;
			gameObject.AddComponent<BufferDebugDisplay>().Init(this);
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
			Profiler.BeginSample("AudioToFmod - Update");
			sum -= Time.deltaTime;
			if (loadedSamples.Count > 0 && soundInfo.decodebuffersize == 0)
			{
				int limitD = loadedSamples.Count / mChannels;
				soundInfo.decodebuffersize = (uint)Mathf.Min((int)Ext.GetBestDecodeBufferSize(systemSampleRate, SAMPLE_SIZE_LIMIT), limitD);
			}
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnAudioFilterRead(float[] data, int channels)
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - OnAudioFilterRead");
			mChannels = channels;

			if (!started && loadedSamples.Count >= targetLatencySamples)
			{
				started = true;
				voiceChannel.setPaused(false);
				lastReadPosition = ReadIndex;
			}

			float sampleTresholdAverage = data.Average(x => Mathf.Abs(x));
			if (sampleTresholdAverage > ActivationTreshhold)
			{
				if (!isSpeaking && IsSpeakingToggled != null)
					IsSpeakingToggled(true);
				isSpeaking = true;
				sum = speakingCooldownTime;
			}
			else if (sum <= 0)
			{
				if (isSpeaking && IsSpeakingToggled != null)
					IsSpeakingToggled(false);
				isSpeaking = false;
			}
			if (!started)
				return;

			var latencyMS = LatencyAdustment() + DriftMS;
			if (loadedSamples.Count <= 10)
			{
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = 0f;
				}
			}
			else
			{
				for (int i = 0; i < data.Length; i++)
				{
					if (loadedSamples.Count <= latencyTreshholdSamples)
					{
						voiceChannel.setPitch(FrequencySpeedup);
						break;
					}
					if (loadedSamples.Count < targetLatencySamples * 2 && latencyMS > 0f)
					{
						voiceChannel.setPitch(SuperFrequencySpeedup);
					}
					else if (loadedSamples.Count > targetLatencySamples * 3 && latencyMS < 0)
					{
						voiceChannel.setPitch(SuperFrequencySlowdown);
					}
					else if (latencyMS > 0)
					{
						voiceChannel.setPitch(FrequencySpeedup);
					}
					else if (latencyMS < -0)
					{
						voiceChannel.setPitch(FrequencySlowdown);
					}
					else voiceChannel.setPitch(1f);
					data[i] = loadedSamples.First();
					loadedSamples.RemoveAt(0);
				}
			}
		}
		catch (Exception)
		{
			error = true;
			throw;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int LatencyAdustment()
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - LatencyAdustment");
			if (targetLatencySamples == 0 || ReadIndex == 0)
				return 0;
			uint readIndex = ReadIndex;
			uint readAmount = readIndex - lastReadPosition;
			int latencyAdustmentSamples = (int)targetLatencySamples - (loadedSamples.Count + (int)readAmount);
			float latencyAdjustmentMS = 1000f / systemSampleRate * latencyAdustmentSamples;

			lastReadPosition = (uint)(readIndex % systemSampleRate);
			return (int)latencyAdjustmentMS;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CreateSound()
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - CreateSound");
			createSoundLog.Result = RuntimeManager.CoreSystem.createSound(
				"",
				MODE.LOOP_NORMAL | MODE.OPENUSER | MODE.CREATESTREAM,
				ref soundInfo,
				out mSound
			);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Channel GetVivoxChannel()
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - GetVivoxChannel");
			var system = RuntimeManager.CoreSystem;

			// get the global FMOD channelGroup			
			channelGroupLog.Result = system.getMasterChannelGroup(out var masterGroup);
			channelGroupLog.Result = masterGroup.getDSP(0, out var masterDSP);

			float f = ((float) EffectiveApplication.Settings.Audio.Volume.VoiceChatVolume - 50) / 50f;
			masterDSP.setParameterFloat(4, f);
			masterDSP.setBypass(false);

			channelGroupLog.Result = masterGroup.removeDSP(masterDSP);
			channelGroupLog.Result = masterGroup.addDSP((int)CHANNELCONTROL_DSP_INDEX.TAIL, masterDSP);

			return voiceChannel;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ProcessAudioBuffer()
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - ProcessAudioBuffer");
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public RESULT ConvertArrayToFMODSound()
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - ConvertArrayToFMODSound");
			fmodEvent.setParameterByName("Output Volume", 0);

			RESULT result = RuntimeManager.CoreSystem.playSound(mSound, new ChannelGroup(), false, out voiceChannel);
			voiceChannel.setPaused(true);

			fmodEvent.setParameterByName("Output Volume", 0);
			if (result != RESULT.OK)
			{
				ErrorLogged();
			}

			return result;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy()
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - OnDestroy");
			mSound.release();
			fmodEvent.release();
			fmodEvent.clearHandle();
			UnitySystemDebugger.Remove(this);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[AOT.MonoPInvokeCallback(typeof(EVENT_CALLBACK))]
	public static RESULT AudioEventCallback(EVENT_CALLBACK_TYPE type, IntPtr instancePtr, IntPtr parameterPtr)
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - AudioEventCallback");
			var instance = new EventInstance(instancePtr);
			var mem = IntPtr.Zero;

			instance.getUserData(out mem);

			GCHandle handle = GCHandle.FromIntPtr(mem);

			if (!(handle.Target is AudioToFmod eventProperties))
			{
				EffectiveApplication.CaptureMessage("AUDIOPLUM", "AudioEventCallback was invoked on an object which is not AudioToFMOD", TraceLevel.Error);
				return RESULT.OK;
			}

			lock (eventProperties)
			{
				switch (type)
				{
					//Callback when event sound begins
					case EVENT_CALLBACK_TYPE.STARTED:
						eventProperties.fmodEvent = instance;
						eventProperties.IsEventMade = true;
						eventProperties.ConvertArrayToFMODSound();

						break;
					//Callback when event sound DESTROYED
					case EVENT_CALLBACK_TYPE.STOPPED:
						eventProperties.Break();
						break;
				}
			}

			return RESULT.OK;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Break()
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - Break");
#if UNITY_EDITOR
			if (Application.isEditor)
				UnityEditor.EditorApplication.isPaused = true;
#endif
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ErrorLogged()
	{
		try
		{
			Profiler.BeginSample("AudioToFmod - ErrorLogged");
			if (ErrorOccured != null)
			{
				ErrorOccured();
			}
		}
		finally
		{
			Profiler.EndSample();
		}
	}
} 
