/*
 * Starts and stops its music track with the player ship's void jumps. Departure stops the idle
 * music, arrival or a return to no jump starts it, and other jump states leave it as it is.
 * Initialize subscribes to game-state and void-jump events and records their removals in listener.
 * The game-state handler does nothing.
 */
using SYSALIN.Game.Scenarios;
using SYSALIN.GameLoopStateMachine;
using Gameplay.Ship.VoidJump;
using SYSALIN.Space;
using SYSALIN.Network;

namespace SYSALIN.Client.Audio
{
	public class IdleMusicTrigger : AbstractIngameMusicTrigger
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
				case VoidJumpState.Departure:
					PlayIdleMusic(false);
					break;

				case VoidJumpState.Arrival:
				case VoidJumpState.None:
					PlayIdleMusic(true);
					break;
			}
		}

		/// <summary>
		/// Both paths go through the controller's priority stack rather than the FMOD instance, so
		/// stopping only takes effect if the track is in the stack.
		/// </summary>
		public void PlayIdleMusic(bool shouldPlay)
		{
			if (shouldPlay)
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
