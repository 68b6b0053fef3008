using System;
using System.Collections;
using SYSALIN.Client.UI.Ingame;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using Gameplay.Ship.VoidJump;
using UnityEngine;
using UnityEngine.UIElements;
using Gameplay.Power;
using Gameplay.NPC.AI;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Repair;
using Client.Player.Interactions;
using System.Collections.Generic;
using SYSALIN.Game.Scenarios.Actions;

namespace UI.MainHUD
{
	/// <summary>
	/// Threat panel with three layouts: sector difficulty with a patrol count, void jump info, and
	/// survivor waves with tunnel stability and a mission timer. The layout follows the network
	/// state of the void jump.
	/// </summary>
	public partial class ThreatPanelController : HUDElement
	{
		public enum ThreatPanelModes {
			None,
			Difficulty,
			Void,
			Survivor
		}

		/// <summary>
		/// Not referenced in the code shown here.
		/// </summary>
		public const int MAX_ICONS = 6;

		public StateVE _root;

		//Post-Jump Mode
		public Label _bottomHeader;
		public Label _bottomBody;
		public Label _value;
		public Label _patrols;
		//Void Mode: need to keep this around for update.
		public Label _topHeader;
		public Label _topBody;

		public VoidJumpState _jumpState;

		public TunnelStabilityTextController _stabilityTextController;

		public Spawner _patrolSpawner;
		private Spawner _subscribedSpawner;

		public TimerUIUpdater _missionTimer;

		public const string THREAT_PANEL_MODE = "mode";
		public const string THREAT_PANEL_DIFFICULTY = "difficulty";
		public ThreatPanelModes _currentMode = ThreatPanelModes.None;

		public IVisualElementScheduledItem PatrolStatusTextSchedule;

		public string _timerMissionObjectiveText;
		public WaitDuration _timerMissionDuration;
		/// <summary>
		/// Set from outside. When true, the next SetVoidStyle or SetSurvivorStyle starts the
		/// mission timer once and then clears the flag.
		/// </summary>
		public bool shouldStartMissionTimerNextDisplay;

		/// <summary>
		/// Runs as a coroutine. It polls once per frame until a spawner can be resolved, then
		/// refreshes the patrol text on every change in NPC count.
		/// </summary>
		public IEnumerator Start()
		{
			if (_jumpState == null)
			{
				Debug.LogError("confirm exists");
				yield break;
			}
			_jumpState.evtOnStateChanged += StateChanged;

			// Only the server sets up at Start. Other peers set up when SetDisplay(true) is
			// called.
			if (_root.IsVisible() && _jumpState.getIsServer)
			{
				Setup();
			}

			while (_patrolSpawner == null)
			{
				GetSpawner();
				yield return null;
			}
			OnSpawnerAdded();
			_patrolSpawner.onNumberOfNpcsChanged += OnSpawnerAdded;
			_subscribedSpawner = _patrolSpawner;
		}

		public void OnDestroy()
		{
			if (_subscribedSpawner != null)
			{
				_subscribedSpawner.onNumberOfNpcsChanged -= OnSpawnerAdded;
			}
			if (_missionTimer != null)
			{
				DisposeTimer();
			}
			if (_jumpState == null)
			{
				Debug.LogError("confirm exists");
				return;
			}
			this._jumpState.evtOnStateChanged -= StateChanged;
			_jumpState.evtOnStateChanged -= OnBoundStateChanged;
			_jumpState.evtOnIsSetChanged -= OnIsSetChangedSetup;
			_jumpState.evtOnIsSetChanged -= OnIsSetChangedSector;
			_jumpState.evtOnWaveCountIncremented -= UpdateWaveCount;
			_jumpState.evtOnWaveCountIncremented -= OnSurvivorWaveCountIncremented;
		}

		public void DisposeTimer()
		{
			_missionTimer.Dispose();
			_missionTimer = null;
		}

		public override void SetDisplay(bool visibility)
		{
			base.SetDisplay(visibility);
			if (visibility == true)
			{
				// Waits two frames so the jump state is settled. Normal and WaitForJumpConditions
				// go through Setup, which may wait for isSet. Every other state is applied
				// directly.
				StartCoroutine(CoroutineHelper.DoAfterFramesCo(2, delegate
				{
					if (_jumpState == null)
					{
						Debug.LogError("confirm exists");
						return;
					}
					if (_jumpState.getNetworkState == VoidJumpState.NetworkState.Normal || _jumpState.getNetworkState == VoidJumpState.NetworkState.WaitForJumpConditions)
					{
						Setup();
					}
					else
					{
						StateChanged(null, _jumpState, null);
					}
				}));
			}
			else
			{
				// Hiding clears only the labels of the current mode, so the next show does not
				// flash old text.
				switch (_currentMode)
				{
					case ThreatPanelModes.Difficulty:
						_bottomHeader.text = "";
						_bottomBody.text = "";
						_value.text = "";
						_stabilityTextController?.SetEnabled(false);
						break;
					case ThreatPanelModes.Void:
						_topHeader.text = "";
						_topBody.text = "";
						break;
					default:
						break;
				}
				//Clean just in case.
				if (_missionTimer != null)
				{
					DisposeTimer();
				}
			}
		}

		public void Setup()
		{
			void InitialStateSetup(PlayerControlledShip playerControlledShip)
			{
				StateChanged(playerControlledShip, _jumpState, null);
			}

			if (_jumpState == null)
			{
				Debug.LogError("confirm exists");
				return;
			}
			// Defers the first StateChanged until the jump state is set. The handler is added
			// once, so every later isSet change runs it again once.
			if (_jumpState.isSet)
			{
				InitialStateSetup(PlayerControlledShip.Instance);
			}
			else
			{
				_jumpState.evtOnIsSetChanged -= OnIsSetChangedSetup;
				_jumpState.evtOnIsSetChanged += OnIsSetChangedSetup;
			}
		}

		//Disable contents if zone is disabled.
		public bool CanDisplay()
		{
			if (!SYSALIN.Space.PlayerControlledShip.Instance)
			{
				Debug.LogError("confirm exists");
			}
			return SYSALIN.Space.PlayerControlledShip.Instance != null
				? SYSALIN.Space.PlayerControlledShip.Instance.InDangerZone : false;
		}

		public void StateChanged(PlayerControlledShip ship, VoidJumpState nextState, VoidJumpState previousState)
		{
			if (_jumpState == null)
			{
				Debug.LogError("confirm exists");
				return;
			}
			// TraverseStars leaves the panel unchanged. Sector and SurvivorWaves share the
			// survivor layout.
			switch (nextState.getNetworkState)
			{
				case VoidJumpState.NetworkState.WaitForJumpConditions:
				case VoidJumpState.NetworkState.Normal:
					if (_jumpState.getJumpState.HasFlag(VoidJumpState.JumpState.PostJump))
					{
						if (_jumpState.getIsServer) // only server is authoritative on spawns
						{
							// The spawner update is delayed two frames and runs on the ship, so it
							// still happens if this element is disabled.
							PlayerControlledShip.Instance?.StartCoroutine(CoroutineHelper.DoAfterFramesCo(2, () => _patrolSpawner?.UpdateNumberOfNpcWanted()));
						}
						SetSectorStyle();
					}
					else //For initial state when not void nor post void jump.
					{
						SetSurvivorStyle();
						_root.UpdateMode(nextState, _jumpState.getJumpState);
					}
					break;

				case VoidJumpState.NetworkState.InVoid:
					//Player is riding in void tunnel, update the UI to reflect that.
					SetVoidStyle();
					_root.UpdateMode(nextState, _jumpState.getJumpState);
					break;

				case VoidJumpState.NetworkState.SurvivorWaves:
					SetSurvivorStyle();
					_root.UpdateMode(nextState, _jumpState.getJumpState);
					break;

				case VoidJumpState.NetworkState.Sector:
					SetSurvivorStyle();
					_root.UpdateMode(nextState, _jumpState.getJumpState);
					break;

				case VoidJumpState.NetworkState.TraverseStars:
					break;
			}
		}

		public void SetVoidStyle()
		{
			if (_jumpState == null)
			{
				Debug.LogError("Confirm exists");
				return;
			}

			_currentMode = ThreatPanelModes.Void;

			//Player just finished a jump, update the Post Jump box with the new info.
			_topHeader = _root.Q<Label>("header");
			_topBody = _root.Q<Label>("body");
			if (_topHeader == null)
			{
				Debug.LogError("confirm exists");
				return;
			}
			// The current spawner index selects the header, body and wait duration. An index
			// outside getSpawners throws here.
			int spawnIndex = _jumpState.getCurrentSpawner;
			_topHeader.text = _jumpState.getSpawners[spawnIndex].header.getLocalizedValue();
			_topBody.text = _jumpState.getSpawners[spawnIndex].body.getLocalizedValue();

			if(_jumpState.getWaveCount != 0)
				UpdateWaveCount(_jumpState.getWaveCount);
			// UpdateWaveCount itself is kept subscribed, once.
			_jumpState.evtOnWaveCountIncremented -= UpdateWaveCount;
			_jumpState.evtOnWaveCountIncremented += UpdateWaveCount;

			//To setup mission timer.
			_timerMissionObjectiveText = _jumpState.getWaitDurationPerSpawners[_jumpState.getCurrentSpawner].objective;
			_timerMissionDuration = _jumpState.getWaitDurationPerSpawners[_jumpState.getCurrentSpawner].waitDurationBeh;
			//Need to start it here if we arrive because we jumped
			if (shouldStartMissionTimerNextDisplay)
			{
				StartMissionTimer(_timerMissionDuration, _timerMissionObjectiveText);
				shouldStartMissionTimerNextDisplay = false;
			}
		}

		public void SetSurvivorStyle()
		{
			if (_jumpState == null)
			{
				Debug.LogError("confirm exists");
				return;
			}

			_currentMode = ThreatPanelModes.Survivor;

			// Inside a danger zone or a sector, the last spawner entry is used. An empty spawner
			// list gives -1.
			var size = _jumpState.getSpawners.Count - 1;
			if (PlayerControlledShip.Instance.InDangerZone || PlayerControlledShip.Instance.InSector)
			{
				_jumpState.SetCurrentSpawner(size);
			}

			//For Survivor Wave state (Residential Area and Colony).
			SetVoidStyle();
			var survivorTunnelStat = PlayerControlledShip.Instance.GetSubsystem<SurvivorTunnelStat>();
			if (survivorTunnelStat == null)
			{
				Debug.LogError("confirm exists");
				return;
			}
			OnSurvivorWaveCountIncremented(_jumpState.getWaveCount);
			_jumpState.evtOnWaveCountIncremented -= OnSurvivorWaveCountIncremented;
			_jumpState.evtOnWaveCountIncremented += OnSurvivorWaveCountIncremented;

			//Initiate check on tunnel stability.

			// here we need to track current+futur stable state
			// Display remaining time until unstable
			bool stableAtStart = _jumpState.getCurrentStabilityState == 1; // stable state valuing 1
			var timeSpentInVoidTunnelNow = (float)(PlayerControlledShip.Instance.NetworkManager.ServerTime.TimeAsDouble - _jumpState.getVoidJumpCompleteTime);

			//Attempts to simulate remaining duration for displaying in a UI.
			//We subscribe to the event which warns the player, the time before the jump went unstable and in reverse order (furthest to closest).
			//Keep in mind that the player can still manage to go back to void and reactivate/increment maybe some steps of stability.
			//The script can be further improved to be more dynamic on user input and update of the timer.
			void LastUnstableStepBeforeTimeout()
			{
				_stabilityTextController.UpdateVoidTunnelStability(0);
				StartMissionTimer(_timerMissionDuration, _timerMissionObjectiveText);
			}

			var min = Math.Min(_jumpState.getWaitDurationPerSpawners[_jumpState.getCurrentSpawner].waitDurationBeh.minWaitTimeSecond, _jumpState.getWaitDurationPerSpawners[_jumpState.getCurrentSpawner].waitDurationBeh.randomWaitBufferSecond);
			var max = Math.Max(_jumpState.getWaitDurationPerSpawners[_jumpState.getCurrentSpawner].waitDurationBeh.minWaitTimeSecond, _jumpState.getWaitDurationPerSpawners[_jumpState.getCurrentSpawner].waitDurationBeh.randomWaitBufferSecond);
			// min -1 with max 0 is the "no wait" configuration. It gives -1 and forces the
			// unstable branch. Otherwise a random value in [min, max) is truncated to whole
			// seconds.
			int durationUntilUnstable = (min == -1 && max == 0) ? -1 : (int)UnityEngine.Random.Range(min, max);
			stableAtStart = durationUntilUnstable == -1 ? false : stableAtStart;

			//The tunnel will be stable right on entry, so we need to repeatedly check the time spent and stability time.
			//When the player remained in tunnel longer than the stability duration, the loop breaks and the last unstable step is reached.
			if (stableAtStart)
			{
				switch (durationUntilUnstable)
				{
					// Example with a duration of 40 s: under 10 s spent shows 20, under 20 s shows
					// 10, under 40 s shows 0, and after that the final step starts the mission
					// timer.
					case int n when timeSpentInVoidTunnelNow < durationUntilUnstable * 0.25:
						_stabilityTextController.UpdateVoidTunnelStability(durationUntilUnstable * 2 / 4);
						break;

					case int n when timeSpentInVoidTunnelNow < durationUntilUnstable * 0.5:
						_stabilityTextController.UpdateVoidTunnelStability(durationUntilUnstable / 4);
						break;

					case int n when timeSpentInVoidTunnelNow < durationUntilUnstable:
						_stabilityTextController.UpdateVoidTunnelStability(0);
						break;

					case int n when durationUntilUnstable == -1 || timeSpentInVoidTunnelNow >= durationUntilUnstable:
						LastUnstableStepBeforeTimeout();
						break;
				}
			}
			else
			{
				// Polls each frame on the ship until the state reads 0. The stability text is set
				// once at that point and then the poll stops.
				var g = PlayerControlledShip.Instance.StartCoroutine(CoroutineHelper.TryUntil(() =>
				{
					if (_jumpState == null)
					{
						Debug.LogError("confirm exists");
						return true;
					}

					var stable = _jumpState.getCurrentStabilityState == 0;
					if (stable)
					{
						var timeSpentInVoidTunnel = (float)(PlayerControlledShip.Instance.NetworkManager.ServerTime.TimeAsDouble - _jumpState.getVoidJumpCompleteTime);

						void step2()
						{
							switch (durationUntilUnstable)
							{
								// The checks go from the highest threshold down, so the first
								// match wins. Up to 25% of the duration leaves the text unchanged.
								case int n when timeSpentInVoidTunnel >= durationUntilUnstable * 0.75:
									_stabilityTextController.UpdateVoidTunnelStability(0);
									break;

								case int n when timeSpentInVoidTunnel > durationUntilUnstable * 0.50:
									_stabilityTextController.UpdateVoidTunnelStability(durationUntilUnstable * 1 / 4);
									break;

								case int n when timeSpentInVoidTunnel > durationUntilUnstable * 0.25:
									_stabilityTextController.UpdateVoidTunnelStability(durationUntilUnstable * 1/2);
									break;
							}
						}
						step2();

						return true;
					}
					return false;
				}));
			}
			//Need to start it here if we jump into a new void when staying in a void
			if (shouldStartMissionTimerNextDisplay)
			{
				StartMissionTimer(_timerMissionDuration, _timerMissionObjectiveText);
				shouldStartMissionTimerNextDisplay = false;
			}
		}

		private void OnIsSetChangedSetup(PlayerControlledShip playerControlledShip)
		{
			StateChanged(playerControlledShip, _jumpState, null);
		}

		private void OnIsSetChangedSector(PlayerControlledShip playerControlledShip)
		{
			_patrolSpawner = _jumpState.getSpawners[_jumpState.getCurrentSpawner].entitySpawner;
			UpdateBodyText();
		}

		private void OnSurvivorWaveCountIncremented(int waveCount)
		{
			var survivorTunnelStat = PlayerControlledShip.Instance != null ? PlayerControlledShip.Instance.GetSubsystem<SurvivorTunnelStat>() : null;
			if (survivorTunnelStat == null)
			{
				Debug.LogError("Confirm exists");
				return;
			}
			// The wave count is shown only once the survivor tunnel stat has started.
			if (survivorTunnelStat.IsStarted)
			{
				UpdateWaveCount(waveCount);
			}
		}

		public void UpdateWaveCount(int waveCount)
		{
			if (_jumpState == null)
			{
				Debug.LogError("confirm exists");
				return;
			}

			// Current wave in a large font over the maximum in a smaller one. Example: 3 of 10
			// shows as "3/10".
			_value.text = $"<size=52>{waveCount}</size>" + "/<size=24>" + $"{_jumpState.getWaveCountMax}" + "</size>";
		}

		public void SetSectorStyle()
		{
			_currentMode = ThreatPanelModes.Difficulty;

			//For Sectors spawner configuration (Dynamic system to spawn ennemies).
			_bottomHeader = _root.Q<Label>("Header__Lbl");
			_bottomBody = _root.Q<Label>("Body__Lbl");
			_value = _root.Q<Label>("Value__Lbl");
			_patrols = _root.Q<Label>("Threat_Count_Distribution");
			if (_jumpState == null)
			{
				Debug.LogError("confirm exists");
				return;
			}
			if (_jumpState.isSet)
			{
				_patrolSpawner = _jumpState.getSpawners[_jumpState.getCurrentSpawner].entitySpawner;
				UpdateBodyText();
			}
			else
			{
				// A single member handler. It sets the spawner and the text on every isSet change.
				_jumpState.evtOnIsSetChanged -= OnIsSetChangedSector;
				_jumpState.evtOnIsSetChanged += OnIsSetChangedSector;
			}
		}

		public void OnSpawnerAdded()
		{
			//If the object is not created yet, fetch it.
			if (_patrolSpawner == null)
			{
				GetSpawner();
			}
			CheckSpawnerIntensityRoutine();
		}

		public void GetSpawner()
		{
			if (_jumpState == null)
			{
				Debug.LogError("Confirm exists");
				return;
			}
			var jumpSpawner = _jumpState.getSpawners[_jumpState.getCurrentSpawner];
			_patrolSpawner = jumpSpawner.entitySpawner;
		}

		public void CheckSpawnerIntensityRoutine()
		{
			if (_patrolSpawner == null)
			{
				Debug.LogError("confirm exists");
				return;
			}
			// Retries every frame until the spawner wants at least one NPC, then writes the count
			// once.
			StartCoroutine(CoroutineHelper.TryUntil(() =>
			{
				if (_patrolSpawner.getDesiredNumberOfNpcs <= 0)
					return false;

				UpdateBodyText();
				return true;
			}));
		}

		public void UpdateBodyText()
		{
			if (_patrolSpawner == null)
			{
				Debug.LogWarning("Confirm exists");
				return;
			}

			_patrols.text = $"{_patrolSpawner.getDesiredNumberOfNpcs}";
			if (_patrolSpawner.getDesiredNumberOfNpcs <= 0)
			{
				// With no desired NPCs, a fresh, disabled stability controller bound to the
				// stability label replaces any previous one.
				_stabilityTextController = new TunnelStabilityTextController { _tunnelStabilityValue = _root.Q<Label>("StabilityValue__Lbl"), _enabled = false };
			}
		}

		/// <summary>
		/// The end time is server time plus minWaitTimeSecond only, and the random buffer is
		/// ignored. A running timer is retargeted instead of being created again.
		/// </summary>
		public void StartMissionTimer(WaitDuration waitDurationBeh, string objectiveText)
		{
			//If timer is live updates timer.
			if (_missionTimer != null)
			{
				//Already have a timer running, force update.
				_missionTimer.ForceUpdate(waitDurationBeh.minWaitTimeSecond + PlayerControlledShip.Instance.NetworkManager.ServerTime.TimeAsFloat, objectiveText);
			}
			else
			{
				//Else create one, also slot timer with fine tuned duration.
				_missionTimer = new TimerUIUpdater(_root.Q("VoidTunnelStabilityMaskVE"), _root.Q<Label>("VoidTunnelStabilityTextLbl"), waitDurationBeh.minWaitTimeSecond + PlayerControlledShip.Instance.NetworkManager.ServerTime.TimeAsFloat, objectiveText, EndMissionTimer);
			}
		}

		public void EndMissionTimer()
		{
			if (_missionTimer != null)
			{
				//Dispose of UI timer.
				_missionTimer.Dispose();
				_missionTimer = null;
			}
		}
	}
}
