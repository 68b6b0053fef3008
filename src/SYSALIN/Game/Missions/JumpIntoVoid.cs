/*
 * Completes once the player's ship reports the PRIMED void jump state. The state arrives either
 * through the state-change event subscribed in Run or by polling the current ship in
 * CheckCompletionState.
 */
using System;
using SYSALIN.Space;
using Gameplay.Ship.VoidJump;
using UnityEngine;

#pragma warning disable 649

namespace SYSALIN.Game.Missions
{
	/// <summary>
	/// Completion follows the PRIMED state; once set true it stays true.
	/// </summary>
	[Serializable]
	public class JumpIntoVoid : MissionBehaviour
	{
		public const string JUMP_INTO_VOID_KEYNAME = "behaviour_jump_into_void_objectivetext";

		public override string ObjectiveText
		{
			get { return Localization.GetText(JUMP_INTO_VOID_KEYNAME); }
		}

		public override void Run()
		{
			GameEventDispatcher.AddListener<PlayerControlledShip, VoidJumpState, VoidJumpState>
				(ShipEvents.VoidJump_State_Changed,
					OnPlayerShipVoidJumpStateChanged);
		}

		public override void End(MissionResult result)
		{
			base.End(result);
			GameEventDispatcher.RemoveListener<PlayerControlledShip, VoidJumpState, VoidJumpState>
				(ShipEvents.VoidJump_State_Changed,
					OnPlayerShipVoidJumpStateChanged);
		}

		public void OnPlayerShipVoidJumpStateChanged(PlayerControlledShip playerShip, VoidJumpState voidJumpState,
			VoidJumpState previousState)
		{
			// Other states are ignored here, so leaving PRIMED does not clear completion through
			// this handler.
			if (voidJumpState == VoidJumpState.PRIMED)
			{
				IsComplete = true;
			}
		}

		public override void CheckCompletionState()
		{
			if (IsComplete)
				return;

			// Before completion, each poll reads the ship's current state, so the objective
			// completes even if the PRIMED event was missed.
			PlayerControlledShip ship = MissionController.Instance._currentPlayerShip;

			if (ship != null)
			{
				if (ship.ControlledVoidJumpSystem.CurrentState == VoidJumpState.PRIMED)
				{
					IsComplete = true;
					return;
				}
			}

			// No ship or not primed leaves it incomplete.
			IsComplete = false;
		}
	}
}
