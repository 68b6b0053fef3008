/*
 * Plays the local player's EVA sounds: a drone lock-on cue, a hit cue and a looping thruster
 * sound. Awake subscribes to the drone-target and EVA-hunter-hit events and keeps their removal
 * actions in _listeners, which OnDestroy clears. The thruster sound is not driven by an event; it
 * is polled each frame from the jetpack's input.
 */
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Status;
using FMOD;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using Debug = UnityEngine.Debug;
using STOP_MODE = FMOD.Studio.STOP_MODE;

namespace SYSALIN.Client.Audio
{
	public class EvaAudioEffects : MonoBehaviour
	{
		[SerializeField] public StudioEventEmitter thrustEmitter;
		[SerializeField] public StudioEventEmitter enemyLockOnEmitter;
		[SerializeField] public StudioEventEmitter hitByDrone;
		public readonly AutoUnsubscribeCollection _listeners = new();
		public FlyJetpack _jetpackAbility;
		
		/// <summary>
		/// Records whether the thruster emitter was last started, so Play and Stop are sent only
		/// when the state changes and not every frame.
		/// </summary>
		public bool playingThrustSound = false;

		public void Awake()
		{
			ObjectClientStateManager.OnPlayerControlledShipDroneTargetChanged += OnDroneTargetingPlayer;
			_listeners.Add(() => ObjectClientStateManager.OnPlayerControlledShipDroneTargetChanged -= OnDroneTargetingPlayer);
			
			EvaAbilityController.OnLocalPlayerHitByEvaHunter += OnLocalPlayerHitByEVAHunter;
			_listeners.Add(() => EvaAbilityController.OnLocalPlayerHitByEvaHunter -= OnLocalPlayerHitByEVAHunter);
		}

		public void OnDestroy()
		{
			_listeners.Clear();
		}

		public void Update()
		{
			UpdateThrusterSound();
		}

		public void OnDroneTargetingPlayer(IDrone drone, SYSALIN.Game.Player.Player player)
		{
			if (player == null)
				return;
			
			PlayerEntity localPlayer = CurrentPlayer.Entity;
			if (localPlayer == null)
			{
				Debug.LogError($"Failed to play locking sound for drone. Local player not found.");
				return;
			}
			
			// The else binds to the inner drone-state check. For the local player an Engaged drone
			// starts the lock-on cue and any other state stops it; events about other players do
			// nothing.
			if (player.Movement.GameObject == localPlayer.GameObject)
				if(drone.CurrentState == DroneState.Engaged)
					enemyLockOnEmitter.Play();
				else
					enemyLockOnEmitter.Stop();
		}
		
		public void OnLocalPlayerHitByEVAHunter()
		{
			hitByDrone.Play();
		}

		public void UpdateThrusterSound()
		{
			// Without a cached FlyJetpack ability there is no jetpack to read, so the sound state
			// is left as it is.
			if (!LookPlayerAbilityController.AbilityBehaviorCache.TryGetValue(AbilityId.FlyJetpack, out _))
				return;

			// Gets reference to jetpack to access input vectors
			if (_jetpackAbility is null)
				_jetpackAbility = EvaAbilityController._jetpack;

			// Checks if the player is airborne and is using jetpack
			if (LookPlayerAbilityController.IsAirborne && (_jetpackAbility.InputHorizontal != 0f || _jetpackAbility.InputVertical != 0f))
			{
				// Thrust counts as active while airborne with any nonzero horizontal or vertical
				// input, and the first such frame starts the sound once.
				if (!playingThrustSound)
				{
					// GetComponentInChildren also searches thrustEmitter's own GameObject, so this
					// can return thrustEmitter itself.
					thrustEmitter.GetComponentInChildren<StudioEventEmitter>().Play();
					playingThrustSound = true;
				}
			}
			else
			{
				if (playingThrustSound)
				{
					thrustEmitter.GetComponentInChildren<StudioEventEmitter>().Stop();
					playingThrustSound = false;
				}
			}
		}
	}
}
