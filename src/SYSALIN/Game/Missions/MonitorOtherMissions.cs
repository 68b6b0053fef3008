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
	/// <summary>
	/// Like MonitorOtherMission, but completes only if an observed mission ends with a result its
	/// flags allow.
	/// </summary>
	[Serializable]
	public class MonitorOtherMissions : MissionBehaviour
	{
		[SerializeField]
		public List<MissionObservance> observedMissions;

		[Serializable]
		public struct MissionObservance
		{
			/// <summary>
			/// Several entries may name the same mission; any matching entry completes.
			/// </summary>
			public MissionData MissionData;
			public MissionResultFlags MirroredStates;
		}
		
		
		
		[SerializeField]
		public CsObjectReference markerTargetObject;

		public List<AbstractCloneStarObject> _targetMarkerObjects = new List<AbstractCloneStarObject>();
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

		public void OnOtherMissionEnded(Mission endedMission, MissionResult result)
		{
			
			// Track all missions be being told if they ended, incase a player completed a partially complete mission
			
			// Check all of our observed mission data's
			foreach (var missionObservance in observedMissions)
			{
				// Check if a mission has ended that we are observing
				if (endedMission.Asset == missionObservance.MissionData)
				{
					// Mirror its state if it fits our needs
					if (result.ToFlags() != 0 && missionObservance.MirroredStates.HasFlag(result.ToFlags()))
					{
						IsComplete = true;
					}
				}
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
					_targetMarkerObjects.Add((AbstractCloneStarObject)orbitObject);
				}
				else
				{
					// Check tag
					if (!string.IsNullOrEmpty(markerTargetObject.Tag))
					{
						if (cloneStarOrbitObject.Data.Tags.Any((x) => x == markerTargetObject.Tag))
						{
							_targetMarkerObjects.Add((AbstractCloneStarObject) orbitObject);
						}
					}

				}
			}
		}

		public void OnSpaceObjectDestroyed(IOrbitObject orbitObject, GameSessionSector sector)
		{
			if (orbitObject is AbstractCloneStarObject)
			{
				// Untracked objects are ignored by Remove.
				_targetMarkerObjects.Remove((AbstractCloneStarObject)orbitObject);
			}
		}

		public override IEnumerable<Transform> GetMarkerTargets()
		{
			foreach (var orbitObject in _targetMarkerObjects)
			{
				yield return orbitObject.transform;
			}
		}
	}
}
