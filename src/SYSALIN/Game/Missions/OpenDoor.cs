/*
 * Completes when the door the controller marks as next is opened and one of that door's colliders
 * has a PlayerColliderChecker reporting the mission's player.
 */
using System;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;
using UnityEngine;

#pragma warning disable 649

namespace SYSALIN.Game.Missions
{
	[Serializable]
	public class OpenDoor : MissionBehaviour
	{
		public override void Run()
		{
			GameEventDispatcher.AddListener<AbstractDoor>(GlobalEvents.Door_Opened, OnDoorOpened);
		}

		public void OnDoorOpened(AbstractDoor door)
		{
			// Check who opened the door
			foreach (var doorCollider in door.colliders)
			{
				// Only colliders holding a PlayerColliderChecker are consulted, so a door without
				// one never completes the objective.
				if (doorCollider.HasComponent<PlayerColliderChecker>())
				{
					PlayerColliderChecker colliderChecker = doorCollider.GetComponent<PlayerColliderChecker>();
                
					Player.Player player = colliderChecker.Player;

					if (player == MissionController.Instance._missionPlayer)
					{
						// Is the door the one we need to be opened?
						if (door == MissionController.Instance._nextDoor)
						{
							IsComplete = true;
						}
					}
				}
			}
		}
	}
}
