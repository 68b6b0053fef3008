/*
 * Turns the local player's death and revival into UnityEvents set in the inspector. The death
 * handler is attached in OnEnable and detached in OnDisable, so changes that happen while the
 * component is disabled raise nothing.
 */
using FMODUnity;
using UnityEngine;
using UnityEngine.Events;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship.Object;

namespace SYSALIN.Client.Audio
{
	public class HeartbeatAudioEffect : MonoBehaviour
	{
		[UnityEngine.SerializeField] public UnityEvent OnPlayerDied;
		[UnityEngine.SerializeField] public UnityEvent OnPlayerRevived;
		public readonly AutoUnsubscribeCollection _listeners = new();

		public void OnDisable()
		{
			ObjectClientStateManager.LocalLifeformDeathHandler -= OnLifeformStateChanged;
			_listeners.Clear();
		}

		public void OnEnable()
		{
			ObjectClientStateManager.LocalLifeformDeathHandler += OnLifeformStateChanged;
			_listeners.Add(() => ObjectClientStateManager.LocalLifeformDeathHandler -= OnLifeformStateChanged);
		}

		public void OnLifeformStateChanged(ILifeform lifeform, LifeState state, DeathCause arg3)
		{
			// Events for other lifeforms are ignored; only the lifeform assigned to the local
			// player raises either UnityEvent.
			if (lifeform.IsLocalPlayerAssigned)
			{
				// Alive raises OnPlayerRevived and any other state raises OnPlayerDied.
				if (state == LifeState.Alive)
				{
					OnPlayerRevived?.Invoke();
				}
				else
				{
					OnPlayerDied?.Invoke();
				}
			}
		}
	}
}
