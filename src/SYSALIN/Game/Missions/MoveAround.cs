/*
 * Completes once the local player, with active inputs, stands at least DISTANCE_REQUIRED away from
 * the position recorded for them in _playersMoveData. The check runs on each completion poll.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game.Player;
using UnityEngine;

#pragma warning disable 649

namespace SYSALIN.Game.Missions
{
	[Serializable]
	public class MoveAround : MissionBehaviour
	{
		public const float DISTANCE_REQUIRED = 2.0f;
		
		public readonly Dictionary<Player.Player, MoveData> _playersMoveData = new Dictionary<Player.Player, MoveData>();

		public override float UpdateInterval => 1f;

		public override void Run()
		{
		}

		public override void CheckCompletionState()
		{
			// With an empty dictionary nothing completes. Entries that are not networked players,
			// are not owned locally, or lack active inputs are skipped.
			foreach (var keyValuePair in _playersMoveData)
			{
				// Check player
				if (keyValuePair.Key is NetworkedPlayer)
				{
					NetworkedPlayer player = ((NetworkedPlayer) keyValuePair.Key);

					// Check player can accepts inputs
					if (player.IsMine && player.PlayerInputs != null && player.PlayerInputs.gameObject.activeSelf)
					{
						// Check distance
						float distance =
							Vector3.Distance(keyValuePair.Value.OriginalPlayerPosition, player.transform.position);

						// Example: recorded at (0,0,0) and now at (1.5,0,2) gives a distance of
						// 2.5, which completes. (1,0,1) gives about 1.41, which does not.
						if (distance >= DISTANCE_REQUIRED)
						{
							IsComplete = true;

							return;
						}
					}
				}
			}
		}

		public class MoveData
		{
			public readonly Vector3 _originalPlayerPosition;

			public Vector3 OriginalPlayerPosition
			{
				get
				{
					return _originalPlayerPosition;
				}
			}
		}
	}
}
