/*
 * Completes an objective once a carryable is inserted into a build socket whose current build box
 * matches one of the required tags and has a LightBake component somewhere below it. Run scans the
 * hull for such boxes, gathers them in _validBuildBoxes, and subscribes to the insert, eject and
 * fold-out-started events. The first fold-out triggers one more scan, and End removes the same
 * three listeners. OnCarryableInserted and CheckCompletionState both test a socket's box against
 * that list, so a box neither scan picked up never counts. Tutorial data with debugMarkAsDone
 * completes on any insertion and clears again on any ejection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using Gameplay;
using Gameplay.Carryables;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using UnityEngine;

#pragma warning disable 649

namespace SYSALIN.Game.Missions
{
	[Serializable]
	public class InsertBuildBox : MissionBehaviour
	{
		/// <summary>
		/// Its Objects are passed as the tag filter for the hull socket query, and are matched one
		/// by one in GetMarkerTargets.
		/// </summary>
		[SerializeField]
		public CsObjectReference objectRequired;
		
		/// <summary>
		/// Boxes accepted by a scan. Entries are only ever added, and the Contains check before
		/// each Add keeps them unique.
		/// </summary>
		public readonly List<BuildBox>
			_validBuildBoxes = new List<BuildBox>();

		/// <summary>
		/// Set by the first fold-out so that later fold-outs skip the rescan.
		/// </summary>
		public bool _hasFoldedOutBuildBox;

		public override void Run()
		{
			// Find all folded out build boxes that are valid for this mission by seeing if they have the tag.
			BuildSocket[] foldedOutBuildBoxes =
				MissionController.Instance._hull.GetAllSocketsWithTagsInclude(objectRequired.Objects.ToArray());

			foreach (var buildSocket in foldedOutBuildBoxes)
			{
				// A socket whose box has no LightBake below it is left out, even when its tag
				// matches.
				if (buildSocket.CurrentBuildBox.GetComponentInChildren<LightBake>() == null)
				{
					continue;
				}

				bool alreadyInserted = _validBuildBoxes.Contains(buildSocket.CurrentBuildBox);
				
				// Valid build box found
				if (!alreadyInserted)
				{
					_validBuildBoxes.Add( buildSocket.CurrentBuildBox);
				}
			}
			
			
			GameEventDispatcher.AddListener<CarryablesSocketEventData>(CarryablesSocketEventData.OBJECT_INSERTED, OnCarryableInserted);
			GameEventDispatcher.AddListener<CarryablesSocketEventData>(CarryablesSocketEventData.OBJECT_EJECTED, OnCarryableEjected);
			
			GameEventDispatcher.AddListener(GameEvents.Player_Hull_Build_Box_Fold_Out_Started, OnFoldOutStarted);
		}

		public override void End(MissionResult result)
		{
			base.End(result);
			
			GameEventDispatcher.RemoveListener<CarryablesSocketEventData>(CarryablesSocketEventData.OBJECT_INSERTED, OnCarryableInserted);
			GameEventDispatcher.RemoveListener<CarryablesSocketEventData>(CarryablesSocketEventData.OBJECT_EJECTED, OnCarryableEjected);
			
			GameEventDispatcher.RemoveListener(GameEvents.Player_Hull_Build_Box_Fold_Out_Started, OnFoldOutStarted);
		}

		public void OnFoldOutStarted()
		{
			// Continue if already done
			if (_hasFoldedOutBuildBox)
			{
				return;
			}
			
			// The flag is set before the scan, so only the first fold-out after Run rescans,
			// whichever box was folded.
			_hasFoldedOutBuildBox = true;
			
			// Get all build boxes with correct tag and check for light bakes
			BuildSocket[] foldedOutBuildBoxes =
				MissionController.Instance._hull.GetAllSocketsWithTagsInclude(objectRequired.Objects.ToArray());
			
			foreach (var buildSocket in foldedOutBuildBoxes)
			{
				if (buildSocket.CurrentBuildBox.GetComponentInChildren<LightBake>() == null)
				{
					continue;
				}
				
				// Valid build box found
				if (!_validBuildBoxes.Contains(buildSocket.CurrentBuildBox))
				{
					_validBuildBoxes.Add(buildSocket.CurrentBuildBox);
				}
			}
		}

		public void OnCarryableInserted(ICarryablesSocket socket, Player.Player player, CarryableObject carryable)
		{
			// If debug mission, skip checks and mark as done
			if (Data is TutorialMissionData)
			{
				// On this debug path any insertion completes the objective, whatever the socket or
				// box.
				if ((Data as TutorialMissionData).debugMarkAsDone)
				{
					IsComplete = true;
					return;
				}
			}

			// If we have not been already marked as done
			if (!IsComplete)
			{
				// Only build sockets count. The player and the carryable are not checked, so any
				// object inserted into a listed box completes the objective.
				if (socket is BuildSocket)
				{
					BuildSocket buildSocket = (BuildSocket) socket;
				
					// Check if it is our folded out build box we are interested in
					if (_validBuildBoxes.Contains(buildSocket.CurrentBuildBox))
					{
						IsComplete = true;
					}
				}
			}
		}
		
		
		public void OnCarryableEjected(ICarryablesSocket socket, CarryableObject carryable)
		{
			if (Data is TutorialMissionData)
			{
				if ((Data as TutorialMissionData).debugMarkAsDone)
				{
					// Ejection undoes completion only in the debug case; otherwise the objective
					// stays complete after the object is removed.
					IsComplete = false;
				}
			}
		}
		
		public override void CheckCompletionState()
		{
			// Polls every CarryableObject in the scene and completes on the first one held by a
			// build socket whose box is listed. This method never clears completion.
			CarryableObject [] carryableObjects = UnityEngine.Object.FindObjectsOfType<CarryableObject> ();

			foreach (var o in carryableObjects)
			{
				BuildSocket buildSocket;

				if (o.Carrier is BuildSocket)
				{
					buildSocket = (BuildSocket)o.Carrier;
				
					// Found our carryable object, flag complete
					if (_validBuildBoxes.Contains(buildSocket.CurrentBuildBox))
					{
						IsComplete = true;
						return;
					}
				}
				
				

			}

			
		}
		
		public override IEnumerable<Transform> GetMarkerTargets()
		{
			GameSessionSector ownerHullSector = MissionController.Instance._missionPlayer.playerLocationInformation.sector.Value;

			// If the player's sector has no pooled hull viewpoint, no markers are produced.
			if (ownerHullSector.pooledHullViewpoint.Value != null)
			{
				BuildSocket[] buildSockets = ownerHullSector.pooledHullViewpoint.Value.hull.transform.GetComponentsInChildren<BuildSocket>();

				foreach (var buildSocket in buildSockets)
				{
					foreach (var tag in objectRequired.Objects)
					{
						// Unlike the scans, this check ignores LightBake, and a box matching
						// several tags is yielded once for each matching tag.
						if (buildSocket.CurrentBuildBox.HasTag(tag))
						{
							yield return buildSocket.CurrentBuildBox.transform;
						}
					}
				}

			}		
		}
	}
}
