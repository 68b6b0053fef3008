/*
 * Drives the Danger parameter of its music track from the player ship's void jump state.
 * Initialize subscribes to game-state and void-jump events and stores the matching removals in the
 * inherited listener collection. Each void-jump change picks an intensity and passes it to
 * SetIntensityState. That method writes Danger only when the intensity differs from the last one
 * written and the refresh window has passed. UpdateTrigger, called each frame by MusicController,
 * copies the current Danger value onto a debug tracker.
 */
using SYSALIN.Game.Scenarios;
using SYSALIN.GameLoopStateMachine;
using Gameplay.Ship.VoidJump;
using SYSALIN.Network;

namespace SYSALIN.Client.Audio
{
	/// <summary>
	/// Similar to emitters, this intent is to have several songs loop with prior bar segments with the same amount of bars in them that way
	/// while switching to a higher/lower level, the song will overtake seamlessly.
	/// </summary>
	public class EncounterMusicTrigger : AbstractIngameMusicTrigger
	{
		public const string DANGER_PARAMETER_NAME = "Danger";
		/// <summary>
		/// Minimum number of seconds between two applied intensity changes, enforced in
		/// SetIntensityState.
		/// </summary>
		public const float REFRESH_INTERVAL = 0.250f;

		public static EncounterIntensity GetEncounterIntensity()
		{
			return EncounterIntensity.Ambient; // Always returns Ambient intensity
		}

		public FMOD.Studio.PARAMETER_ID _dangerParameterId;
		/// <summary>
		/// Starts as Empty, so a first request for Empty changes nothing and writes no parameter.
		/// </summary>
		public EncounterIntensity _previousIntensity = EncounterIntensity.Empty;
		public float _nextRefreshTime;
		public bool isVoidJumping;

		#region Initialization

		public override void Initialize()
		{
			GameLoopStateMachineController.OnLocalGameStateChanged += OnLocalGameStateChanged;
			listener.Add(() => GameLoopStateMachineController.OnLocalGameStateChanged -= OnLocalGameStateChanged);
			SYSALIN.Space.PlayerControlledShip.OnVoidJumpStateChanged += OnPlayerShipVoidJumpPhaseChanged;
			listener.Add(() => SYSALIN.Space.PlayerControlledShip.OnVoidJumpStateChanged -= OnPlayerShipVoidJumpPhaseChanged);
		}

		public void OnLocalGameStateChanged(IState a, IState __)
		{
			// The listed state names leave isVoidJumping as it is; every other state name clears
			// it.
			switch (a.DisplayName)
			{
				case "SimulationStep State":
				case "SimulationStart State":
				case "SimulationSetup State":
				case "SimulationDeparture State":
				case "SimulationDeath State":
				case "SimulationResurrection State":
				case "SimulationLargeLifeformBossSpawn State":
				case "SimulationLargeLifeformBossDefeated State":
				case "PostGame State":
					break;

				default:
					isVoidJumping = false;
					break;
			}
		}

		public void OnPlayerShipVoidJumpPhaseChanged(
			SYSALIN.Space.PlayerControlledShip playerShip, 
			VoidJumpState voidJumpState,
			VoidJumpState previousState)
		{
			switch (voidJumpState)
			{
				case VoidJumpState.Arrival:
					// On arrival the music stays Empty when the jump warped on departure or has no
					// warp point, and goes to Ambient otherwise.
					SetIntensityState(
						(playerShip.VoidJumpController.WarpOnDeparture || playerShip.VoidJumpController.WarpPoint == null)
							? EncounterIntensity.Empty
							: EncounterIntensity.Ambient);
					break;

				case VoidJumpState.Departure:
				case VoidJumpState.Charging:
				case VoidJumpState.None:
					// Whether the ship may jump decides the intensity: allowed gives Empty, not
					// allowed gives Ambient.
					SetIntensityState(playerShip.VoidJumpController.AllowedToJump
						? EncounterIntensity.Empty
						: EncounterIntensity.Ambient);
					break;

				default:
					isVoidJumping = voidJumpState != VoidJumpState.None;
					break;
			}
		}

		#endregion

		public override void UpdateTrigger()
		{
			if (musicInstance != null)
			{
				// Ambient shows the live Danger value, read by id, and a failed read leaves the
				// tracker untouched. Any other intensity shows Stopped.
				if (_previousIntensity == EncounterIntensity.Ambient)
				{
					if (musicInstance.instance.getParameterByID(_dangerParameterId, out float value) == FMOD.RESULT.OK)
					{
						Tracker.FetchTracker("Music", "Music Danger").Set("Music Danger", $"Music Danger\n{value}", TrackerFlags.World);
					}
				}
				else
				{
					Tracker.FetchTracker("Music", "Music Danger").Set("Music Danger", $"Music Danger\nStopped", TrackerFlags.World);
				}
			}
		}

		public void SetIntensityState(EncounterIntensity intensity)
		{
			// A request inside the refresh window is dropped, not queued. After a change at 10.0 s
			// the next is accepted from 10.25 s, so an Empty sent at 10.1 s is lost unless it is
			// sent again.
			if (UnityEngine.Time.time < _nextRefreshTime)
				return;

			// Update only if the intensity changed
			if (_previousIntensity != intensity)
			{
				// Ambient maps to Danger 1, and Empty and Unknown map to 0. Any other value writes
				// nothing but is still recorded and restarts the window.
				switch (intensity)
				{
					case EncounterIntensity.Ambient:
						musicInstance.instance.setParameterByID(_dangerParameterId, 1);
						break;

					case EncounterIntensity.Empty:
					case EncounterIntensity.Unknown:
						musicInstance.instance.setParameterByID(_dangerParameterId, 0);
						break;
				}

				_previousIntensity = intensity;
				_nextRefreshTime = UnityEngine.Time.time + REFRESH_INTERVAL;
			}
		}
	}
}
