/*
 * Plays its track during void travel, with the same rules as the transition trigger. Departure
 * starts it and arrival stops it. Any other state except None starts or stops it depending on the
 * previous state's enum order. The subscriptions made in Initialize are recorded in listener, and
 * the game-state handler does nothing.
 */
using SYSALIN.Game.Scenarios;
using SYSALIN.GameLoopStateMachine;
using Gameplay.Ship.VoidJump;
using SYSALIN.Space;
using SYSALIN.Network;

namespace SYSALIN.Client.Audio
{
	public class VoidJumpTravelMusicTrigger : AbstractIngameMusicTrigger
	{
		#region Initialization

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

		public void OnPlayerShipVoidJumpStateChanged(
			PlayerControlledShip playerControlledShip, 
			VoidJumpState voidJumpState, 
			VoidJumpState previousState)
		{
			switch (voidJumpState)
			{
				// Void Warping. Low pass filters
				case VoidJumpState.Departure:
					PlayVoidTravelMusic(true);
					break;

				// Void Arrival. Blend back in
				case VoidJumpState.Arrival:
					PlayVoidTravelMusic(false);
					break;

				default:
					// A None state is skipped. Otherwise the music plays only when the previous
					// state's enum value is greater than Departure's.
					if (voidJumpState != VoidJumpState.None)
						PlayVoidTravelMusic(previousState > VoidJumpState.Departure);
					break;
			}
		}

		/// <summary>
		/// Start and stop go through the controller's priority stack, so a stop has effect only if
		/// this track was started there.
		/// </summary>
		public void PlayVoidTravelMusic(bool isWarpTraveling)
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
