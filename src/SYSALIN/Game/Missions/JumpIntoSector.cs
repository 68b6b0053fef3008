/*
 * Completes while the player's ship is primed for a void jump and the player's current sector
 * satisfies the mission's sectorRequired filter. Run subscribes to the destination-sector and
 * jump-state events, then applies the ship's current jump state at once, so a ship already primed
 * can complete straight away. Any state other than PRIMED clears completion. So does choosing a
 * destination whose control state differs from the first filter's. End and OnDestroy both remove
 * the two listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Space;
using Gameplay.Ship.VoidJump;
using UnityEngine;

using ExitGames.Client.Photon;
using Gameplay;

#pragma warning disable 649

namespace SYSALIN.Game.Missions
{
	[Serializable]
	public class JumpIntoSector : MissionBehaviour
	{
		public VoidJumpState lastReadState;

		public override string ObjectiveText => Localization.GetText(JUMP_INTO_SECTOR_KEYNAME);

		/// <summary>
		/// Resources.Load runs on every read and returns null if no sprite exists under that name.
		/// </summary>
		public override Sprite ObjectiveIcon => Resources.Load<Sprite>(ICON_FILENAME);

		public const string JUMP_INTO_SECTOR_KEYNAME = "behaviour_jump_into_sector_objectivetext";
		public const string ICON_FILENAME  = "icon_hand_toggle_switch";

		public override void Run()
		{
			GameEventDispatcher.AddListener<GameSessionSector>(GlobalEvents.Player_Ship_Destination_Sector_Set, OnDestinationSectorSet);
			GameEventDispatcher.AddListener<PlayerControlledShip, VoidJumpState, VoidJumpState>
				(ShipEvents.VoidJump_State_Changed,
					OnPlayerShipVoidJumpStateChanged);
			
			// Apply current value (useful for existing savegames like the first mission)
			UpdatePlayerShipJumpState(MissionController.Instance._currentPlayerShip.ControlledVoidJumpSystem.CurrentState);
		}

		public override void End(MissionResult result)
		{
			base.End(result);
			// The void jump listener added in Run is removed here as well.
			GameEventDispatcher.RemoveListener<GameSessionSector>(GlobalEvents.Player_Ship_Destination_Sector_Set, OnDestinationSectorSet);
			GameEventDispatcher.RemoveListener<PlayerControlledShip, VoidJumpState, VoidJumpState>
				(ShipEvents.VoidJump_State_Changed,
					OnPlayerShipVoidJumpStateChanged);
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			GameEventDispatcher.RemoveListener<GameSessionSector>(GlobalEvents.Player_Ship_Destination_Sector_Set, OnDestinationSectorSet);
			GameEventDispatcher.RemoveListener<PlayerControlledShip, VoidJumpState, VoidJumpState>
				(ShipEvents.VoidJump_State_Changed,
					OnPlayerShipVoidJumpStateChanged);
		}

		public void OnDestinationSectorSet(GameSessionSector destinationSector)
		{
			// Only the first filter is read, so sectorRequired must hold at least one. A matching
			// destination leaves completion as it was rather than setting it.
			if (Data.sectorRequired.filters[0].controlState != destinationSector.controlState.Value)
			{
				IsComplete = false;
			}
		}

		public void OnPlayerShipVoidJumpStateChanged(PlayerControlledShip playerShip, VoidJumpState voidJumpState, VoidJumpState previousState)
		{
			UpdatePlayerShipJumpState(voidJumpState);
		}

		public void UpdatePlayerShipJumpState(VoidJumpState voidJumpState)
		{
			// Set current state
			lastReadState = voidJumpState;

			// Any state other than PRIMED clears completion at once, even if the sector still
			// matches.
			if (voidJumpState != VoidJumpState.PRIMED)
			{
				IsComplete = false;
				return;
			}

			
			// This always holds here, since lastReadState was just set to PRIMED. Completion is
			// set only when the player's current sector is under the required control state;
			// otherwise it is left as it was.
			if (lastReadState == VoidJumpState.PRIMED)
			{
				
				if (Data.sectorRequired.HasUnderControlState(MissionController.Instance._missionPlayer.playerLocationInformation.sector.Value))
				{
					IsComplete = true;
				}
			}
			
			// JumpMissionData with debugInstantComplete completes on any primed state, whatever
			// the sector.
			if (Data is JumpMissionData && (Data as JumpMissionData).debugInstantComplete)
			{
				IsComplete = true;
			}
						
			
		}

		public override IEnumerable<Transform> GetMarkerTargets()
		{
			yield break;
		}

		public override void CheckCompletionState()
		{
			// Check if sector needed
			if (Data.sectorRequired.HasUnderControlState( MissionController.Instance._missionPlayer.playerLocationInformation.sector.Value))
			{
				// Relies on lastReadState from the last event or from Run. This check can set
				// completion but never clears it.
				if (lastReadState == VoidJumpState.PRIMED)
				{
					IsComplete = true;
				}
			}
		}
	}
}
