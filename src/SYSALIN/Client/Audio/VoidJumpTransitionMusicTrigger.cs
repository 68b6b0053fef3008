/*
 * Plays its music track while the player ship is in void travel: departure starts it, arrival
 * stops it, and None leaves it unchanged. For any other jump state the decision depends on where
 * the previous state sits in the VoidJumpState enum. The game-state handler does nothing, and both
 * subscriptions are recorded in listener for removal.
 */
using SYSALIN.Game.Scenarios;
using SYSALIN.GameLoopStateMachine;
using Gameplay.Ship.VoidJump;
using SYSALIN.Space;
using SYSALIN.Network;

namespace SYSALIN.Client.Audio
{
	public class VoidJumpTransitionMusicTrigger : AbstractIngameMusicTrigger
	{
		#region Initialization

		public const string MUSIC_MODE = "TravelMode";

		public override void Initialize()
		{
			GameLoopStateMachineController.OnLocalGameStateChanged += OnLocalGameStateChanged;
			listener.Add(() => GameLoopStateMachineController.OnLocalGameStateChanged -= OnLocalGameStateChanged);
			SYSALIN.Space.PlayerControlledShip.OnVoidJumpStateChanged += OnPlayerShipVoidJumpStateChanged;
			listener.Add(() => SYSALIN.Space.PlayerControlledShip.OnVoidJumpStateChanged -= OnPlayerShipVoidJumpStateChanged);
		}

		public void OnLocalGameStateChanged(IState a, IState __)
		{
		}

		public void OnPlayerShipVoidJumpStateChanged(SYSALIN.Space.PlayerControlledShip playerControlledShip, 
			VoidJumpState voidJumpState,
			VoidJumpState previousState)
		{
			switch (voidJumpState)
			{
				// Void Warping. Low pass filters
				case VoidJumpState.Departure:
					PlayVoidTransitionMusic(true);
					break;

				// Void Arrival. Blend back in
				case VoidJumpState.Arrival:
					PlayVoidTransitionMusic(false);
					break;

				default:
					// Compares enum order. Music starts when the previous state's value is greater
					// than Departure's and stops otherwise, including when the previous state was
					// Departure itself.
					if (voidJumpState != VoidJumpState.None)
						PlayVoidTransitionMusic(previousState > VoidJumpState.Departure);
					break;
			}
		}

		/// <summary>
		/// Routed through MusicController, so priority ordering applies and stopping does nothing
		/// if the track is not in the stack.
		/// </summary>
		public void PlayVoidTransitionMusic(bool isWarpTraveling)
		{
			if (isWarpTraveling)
			{
				musicInstance._controller.StartMusic(musicInstance);
			}
			else
			{
				musicInstance._controller.StopMusic(musicInstance);
			}
		}

		#endregion
	}
}
