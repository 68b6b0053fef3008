/*
 * Completes when the mission whose asset matches monitoredMission ends, whatever its result. It
 * also keeps a list of clone star objects to show as markers. Run hooks the controller's
 * MissionEnded event and the spawn and destroy events. Spawned clone stars named in
 * markerTargetObject, or carrying its tag, join the list, destroyed ones leave it, and
 * GetMarkerTargets yields their transforms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using UnityEngine;

#pragma warning disable 649

namespace SYSALIN.Game.Missions
{
	[Serializable]
	public class MonitorOtherMission : MissionBehaviour
	{
		[SerializeField]
		public MissionData monitoredMission;
		
		[SerializeField]
		public CsObjectReference markerTargetObject;

		public List<AbstractCloneStarObject> targetMarkerObjects = new List<AbstractCloneStarObject>();
		public override void Run()
		{
			// Hook onto ended missions
			MissionController.Instance.MissionEnded += OnOtherMissionEnded;

			// Detect sqawned clonestar objects in the universe
			GameEventDispatcher.AddListener<IOrbitObject, GameSessionSector>(
				GlobalEvents.GameSessionSector_Spawned_Sector_Object, OnSpaceObjectSpawned);
			GameEventDispatcher.AddListener<IOrbitObject, GameSessionSector>(
				GlobalEvents.Player_Destroyed_Orbit_Object, OnSpaceObjectDestroyed);
		}

		public void OnOtherMissionEnded(Mission mission, MissionResult result)
		{
			if (mission.Asset == monitoredMission)
			{
				IsComplete = true;
			}
		}
		
		public void OnSpaceObjectSpawned(IOrbitObject orbitObject, GameSessionSector sector)
		{
			// Check if Clone Star
			if (orbitObject is AbstractCloneStarObject)
			{
				AbstractCloneStarObject cloneStarOrbitObject = (AbstractCloneStarObject) orbitObject;
				
				// Find if it fits either explicitly or from its tag
				bool isTarget = markerTargetObject.GetAllReferences().Any((x) => x == cloneStarOrbitObject);
				
				if (isTarget)
				{
					// A clone star reported as spawned twice is added twice, and each destroy
					// event removes only one entry.
					targetMarkerObjects.Add((AbstractCloneStarObject)orbitObject);
				}
				else
				{
					// Check tag
					if (!string.IsNullOrEmpty(markerTargetObject.Tag))
					{
						if (cloneStarOrbitObject.Data.Tags.Any((x) => x == markerTargetObject.Tag))
						{
							targetMarkerObjects.Add((AbstractCloneStarObject) orbitObject);
						}
					}

				}
			}
		}

		public void OnSpaceObjectDestroyed(IOrbitObject orbitObject, GameSessionSector sector)
		{
			if (orbitObject is AbstractCloneStarObject)
			{
				targetMarkerObjects.Remove((AbstractCloneStarObject)orbitObject);
			}
		}

		public override IEnumerable<Transform> GetMarkerTargets()
		{
			// The list must not change while this is being enumerated, because a List throws if it
			// is modified mid-iteration.
			foreach (var orbitObject in targetMarkerObjects)
			{
				yield return orbitObject.transform;
			}
		}
	}
}
