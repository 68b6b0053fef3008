/*
 * Describes one music track set up in the inspector and wraps its FMOD event instance.
 * MusicController calls Initialize once per track: it creates the instance, registers the track in
 * the controller's map under Path and, if a trigger type is set, builds and initializes that
 * trigger. Play and Stop drive the Crossfade parameter. Play sets it to 0 and starts the instance
 * if it is stopped; Stop sets it to 1 and stops with fade-out.
 */
using System;
using TypeReferences;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
	[Serializable]
	public class Music
	{
		[EventRef(MigrateTo = "eventNameReference")]
		public string eventName;

		public EventReference eventNameReference;

		[Tooltip("Music with highest priority will be played, irregardless of the order music is trigger")]
		public int priority;

		[ClassExtendsAttribute(typeof(AbstractIngameMusicTrigger))]
		[SerializeField]
		public TypeReferences.ClassTypeReference customTriggerType;

		public MusicController _controller;

		[NonSerialized]
		public EventInstance instance;
		
		[NonSerialized]
		public AbstractIngameMusicTrigger customTrigger;

		/// <summary>
		/// A stopped instance reports 1 and so counts as not playing. A failed Crossfade read
		/// returns 0, so a running instance then counts as playing.
		/// </summary>
		public bool isPlaying
		{
			// Crossfade below 0.99 counts as playing.
			get { return GetCrossFadeValue() < 0.99f; }
		}

		public float crossFade
		{
			get { return instance.getParameterByName("Crossfade", out float value) != FMOD.RESULT.OK ? 0f : value; }
		}

		/// <summary>
		/// The track's event path: the reference's, else the legacy event name.
		/// </summary>
		public string Path => string.IsNullOrEmpty(eventNameReference.Path) ? eventName : eventNameReference.Path;

		public void Initialize(MusicController musicController)
		{
			_controller = musicController;
			instance = RuntimeManager.CreateInstance(new EventReference { Path = Path, Guid = eventNameReference.Guid });
			// The map is keyed by Path, so a later track with the same path replaces an earlier
			// one.
			_controller._musicInstanceMap[Path] = this;

			if (customTriggerType?.Type != null)
			{
				// Activator needs a public parameterless constructor on the chosen type.
				customTrigger = (AbstractIngameMusicTrigger)Activator.CreateInstance(customTriggerType.Type);
				// The track is handed over before the parameterless Initialize runs, so overrides
				// can already use musicInstance.
				customTrigger.Initialize(this);
				customTrigger.Initialize();
			}
		}

		public void Play()
		{
			instance.setParameterByName(MusicController.CROSS_FADE_PARAMETER, 0f);
			// Calling Play on a running instance only resets Crossfade to 0; it does not restart
			// the event.
			if (!IsPlaying())
			{
				instance.start();
			}
		}

		public void Stop()
		{
			instance.setParameterByName(MusicController.CROSS_FADE_PARAMETER, 1f);
			instance.stop(STOP_MODE.ALLOWFADEOUT);
		}

		public bool IsPlaying()
		{
			return instance.getPlaybackState(out PLAYBACK_STATE state) == FMOD.RESULT.OK && state != PLAYBACK_STATE.STOPPED;
		}

		public float GetCrossFadeValue()
		{
			return IsPlaying() ? crossFade : 1f;
		}

		public void TEST_PlayMusic()
		{
			Play();
		}

		public void TEST_StopMusic()
		{
			Stop();
		}
	}
}
