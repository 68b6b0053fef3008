/*
 * Starts and stops a music track as colliders enter and leave this trigger volume. Each entering
 * collider is tracked once in _currentColliders, which is emptied on enable and disable. With
 * Enter, music stops when the last tracked collider exits; with Stay, Update stops it in each
 * frame the set is empty. Play and Stop look the track up on MusicController by musicEvent.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using SYSALIN.Network;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
	public class MusicTrigger : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField, FMODUnity.EventRef(MigrateTo = "musicEventReference")] public string musicEvent;
		[UnityEngine.SerializeField] public EventReference musicEventReference;

		[UnityEngine.SerializeField] public TriggerCondition triggerCondition;
		[UnityEngine.SerializeField] public string tagRequired;

		public readonly List<Collider> _currentColliders = new();

		public void OnEnable()
		{
			_currentColliders.Clear();
		}

		public void OnDisable()
		{
			_currentColliders.Clear();
		}

		public void Update()
		{
			if (triggerCondition == TriggerCondition.Stay)
			{
				// This runs every frame while the set is empty. After the first stop, StopMusic
				// finds nothing in the stack and does nothing.
				if (_currentColliders.Count == 0)
				{
					Stop();
				}
			}
		}

		public void OnTriggerEnter(Collider other)
		{
			if (!_currentColliders.Contains(other))
			{
				_currentColliders.Add(other);

				// A collider without tagRequired is still tracked. It does not start music, but it
				// keeps an Enter trigger from stopping until it leaves.
				if (!string.IsNullOrEmpty(tagRequired) && !SpaceObjectUtility.HasComponentOrMount(other, tagRequired))
				{
					return;
				}

				Play();
			}
		}

		public void OnTriggerExit(Collider other)
		{
			if (_currentColliders.Remove(other))
			{
				if (triggerCondition == TriggerCondition.Enter && _currentColliders.Count == 0)
				{
					Stop();
				}
			}
		}

		public void Play()
		{
			// An empty musicEvent deactivates this GameObject instead of playing. Lookups use only
			// musicEvent; musicEventReference is not consulted.
			if (string.IsNullOrEmpty(musicEvent))
			{
				gameObject.SetActive(false);
				return;
			}

			MusicController controller = MusicController.Instance;
			if (controller != null)
			{
				controller.StartMusic(controller.GetMusic(new EventReference { Path = musicEvent }));
			}
		}

		public void Stop()
		{
			if (string.IsNullOrEmpty(musicEvent))
			{
				gameObject.SetActive(false);
				return;
			}

			MusicController controller = MusicController.Instance;
			if (controller != null)
			{
				controller.StopMusic(controller.GetMusic(new EventReference { Path = musicEvent }));
			}
		}
	}
}
