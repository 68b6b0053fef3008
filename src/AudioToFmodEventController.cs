/*
 * Configures a per-object FMOD user sound for voice playback from the AudioToFmod cached in
 * AudioToFmodManager.cachedVivox. It copies that component's sample rate, channel count, latency
 * and sample list, creates the sound, hands it to AudioToFmodManager.main and then destroys the
 * cached component. Init must run first, because AddAudioToFmod and Recreate read audioFmod, which
 * Init fetches from the same GameObject.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FMOD;
using UnityEngine;
using UnityEngine.Profiling;
using Debug = UnityEngine.Debug;

public class AudioToFmodEventController : MonoBehaviour
{
	public AudioToFmod audioFmod;
	public event Action<FMOD.Studio.EventInstance> EventMade;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Init()
	{
		try
		{
			Profiler.BeginSample("AudioToFmodEventController - Init");
			audioFmod = GetComponent<AudioToFmod>();
			IsSpeaking = new EventVariable<bool>();
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddAudioToFmod()
	{
		try
		{
			Profiler.BeginSample("AudioToFmodEventController - AddAudioToFmod");
			// With no cached instance, the existing event is paused and resumed at once and none
			// of the sound setup below runs.
			if (AudioToFmodManager.cachedVivox == null) // its a local audio not vivox
			{
				audioFmod.FmodEvent.setPaused(true);
				audioFmod.FmodEvent.setPaused(false);
				return;
			}

			Debug.Assert(audioFmod.fmodEvent.isValid());
			Debug.Log($"LatencyMs: {audioFmod.LatencyMS}");

			// Latency in samples is LatencyMS × rate / 1000. For example, 50 ms at 48000 Hz gives
			// 2400.
			AudioToFmodManager.cachedVivox.targetLatencySamples = (uint)(audioFmod.LatencyMS * AudioToFmodManager.cachedVivox.systemSampleRate / 1000f);

			audioFmod.targetLatencySamples = AudioToFmodManager.cachedVivox.targetLatencySamples;

			AudioToFmodManager.main.IsInitialized = false;
			audioFmod.systemSampleRate = AudioToFmodManager.cachedVivox.systemSampleRate;
			audioFmod.actualLatencySamples = (int)Ext.GetBestSampleBufferSize(audioFmod.systemSampleRate, audioFmod.targetLatencySamples);

			// FMOD reads cbsize to learn the size of the CREATESOUNDEXINFO it was given.
			audioFmod.soundInfo.cbsize = Marshal.SizeOf(audioFmod.soundInfo);
			audioFmod.soundInfo.numchannels = AudioToFmodManager.cachedVivox.mChannels;
			audioFmod.soundInfo.format = SOUND_FORMAT.PCM16; // 16 bit pcm output
			audioFmod.soundInfo.defaultfrequency = audioFmod.systemSampleRate;

			audioFmod.soundInfo.decodebuffersize = Ext.GetBestDecodeBufferSize(AudioToFmodManager.cachedVivox.systemSampleRate, audioFmod.actualLatencySamples);
			audioFmod.soundInfo.length = (uint)(audioFmod.systemSampleRate);

			// CreateSound passes soundInfo by reference, so every field above has to be set before
			// this call.
			audioFmod.CreateSound();

			AudioToFmodManager.main.Adopt(audioFmod);

			audioFmod.systemSampleRate = AudioToFmodManager.cachedVivox.systemSampleRate;
			// This assigns the same List object, not a copy, so samples queued on it stay
			// reachable after the cached component is destroyed.
			audioFmod.loadedSamples = AudioToFmodManager.cachedVivox.loadedSamples;
			audioFmod.targetLatencySamples = AudioToFmodManager.cachedVivox.targetLatencySamples;

			// Destroyed last, after every read from the cached instance has finished.
			Destroy(AudioToFmodManager.cachedVivox);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	public EventVariable<bool> IsSpeaking;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Recreate()
	{
		try
		{
			Profiler.BeginSample("AudioToFmodEventController - Recreate");
			if (EventMade != null)
				EventMade(audioFmod.FmodEvent);
		}
		finally
		{
			Profiler.EndSample();
		}
	}
}
