using System;
using TypeReferences;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
	/// <summary>
	/// Serializable track entry: FMOD event, priority and an optional custom trigger type.
	/// </summary>
	[Serializable]
	public class Music
	{
		[EventRef(MigrateTo = "eventNameReference")]
		public string eventName;

		public EventReference eventNameReference;

		/// <summary>
		/// Higher value sorts earlier on MusicController's stack; ties go to the most recent start.
		/// </summary>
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

		public bool isPlaying
		{
			// Crossfade below 0.99 counts as playing; GetCrossFadeValue currently returns 0, so
			// this is always true.
			get { return GetCrossFadeValue() < 0.99f; }
		}

		public float crossFade
		{
			// Returns 0 when the parameter read fails, for example on an invalid instance.
			get { return instance.getParameterByName("Crossfade", out float value) != FMOD.RESULT.OK ? 0f : value; }
		}

		public void Initialize(MusicController musicController)
		{
			
		}

		public void Play()
		{
			
		}

		public void Stop()
		{
			
		}

		public bool IsPlaying()
		{
			return false;
		}

		public float GetCrossFadeValue()
		{
			return 0;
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
