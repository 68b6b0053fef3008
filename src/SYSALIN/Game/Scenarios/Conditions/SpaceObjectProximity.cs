/*
 * A condition that becomes triggered when any source object comes closer than distanceThreshold to
 * any target object in the same sector. Activate fills the two lists from every sector's current
 * objects, then keeps them current through add and remove events. After each scenario frame,
 * OnAfterFrame tests every source against every target. Deactivate drops all three subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
	[Serializable]
	public class SpaceObjectProximity : AbstractScenarioClassifierCondition
	{
		[Header("Source Selection")] public CsObjectReference sourceRequired = default;

		[Header("Target Selection")] public CsObjectReference targetRequired = default;

		public float distanceThreshold = 5.0f;
		[Space] public bool triggerStaysTrue;

		/// <summary>
		/// Kept current by the add and remove handlers; each object is placed in at most one of the
		/// two lists.
		/// </summary>
		public List<IOrbitObject> _sourceObjects = new List<IOrbitObject>();
		public List<IOrbitObject> _targetObjects = new List<IOrbitObject>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Activate()
		{
			scenario.OnAfterFrame += OnAfterFrame;

			foreach (var gameSessionSector in GameManager.State.GetSpaceObjects())
			{
				foreach (IOrbitObject orbitObject in gameSessionSector.SpaceObjects)
				{
					// Existing objects are cast to OrbitObject so they go through the same handler
					// as objects added later.
					OnSpaceObjectAdded(gameSessionSector, (OrbitObject)orbitObject);
				}
			}

			EventBus.Get<ISpaceObjectListCallback>().OnSpaceObjectAdded += OnSpaceObjectAdded;
			EventBus.Get<ISpaceObjectListCallback>().OnSpaceObjectRemoved += OnSpaceObjectRemoved;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Deactivate(bool gracefulShutdown)
		{
			scenario.OnAfterFrame -= OnAfterFrame;
			EventBus.Get<ISpaceObjectListCallback>().OnSpaceObjectAdded -= OnSpaceObjectAdded;
			EventBus.Get<ISpaceObjectListCallback>().OnSpaceObjectRemoved -= OnSpaceObjectRemoved;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnAfterFrame()
		{
			// Once triggered, the per-frame check does nothing. With triggerStaysTrue the handler
			// stays subscribed but returns here.
			if (IsTriggered == true)
				return;

			Debug.Log($"ProximityCheck: sources ({_sourceObjects.Count}) targets ({_targetObjects.Count}) thres {distanceThreshold}");

			foreach (IOrbitObject source in _sourceObjects)
			{
				foreach (IOrbitObject target in _targetObjects)
				{
					// Each frame costs the source count times the target count: 3 sources and 4
					// targets give up to 12 distance tests. A pair counts only when it is close
					// enough and both objects share a sector.
					if (InsideDistance(source.ThisTransform.position, target.ThisTransform.position) && source.ParentGameSessionSector == target.ParentGameSessionSector)
					{
						IsTriggered = true;

						// Without triggerStaysTrue, the handler unsubscribes itself after the
						// first hit.
						if (!triggerStaysTrue)
						{
							scenario.OnAfterFrame -= OnAfterFrame;
						}

						return;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool InsideDistance(Vector3 sourcePosition, Vector3 targetPosition)
		{
			// Uses strict less-than, so a pair exactly at the threshold (5.0 by default) does not
			// count.
			return Vector3.Distance(sourcePosition, targetPosition) < distanceThreshold;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnSpaceObjectRemoved(GameSessionSector sector, OrbitObject orbitObject)
		{
			if (sourceRequired.Equals(orbitObject.GetComponent<AbstractCloneStarObject>()))
			{
				_sourceObjects.Remove(orbitObject);
				return;
			}

			if (targetRequired.Equals(orbitObject.GetComponent<AbstractCloneStarObject>()))
			{
				_targetObjects.Remove(orbitObject);
				return;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnSpaceObjectAdded(GameSessionSector sector, OrbitObject orbitObject)
		{
			// sourceRequired is tested first and returns on a match, so an object matching both
			// references becomes a source only. Removal checks the references in the same order.
			if (sourceRequired.Equals(orbitObject.GetComponent<AbstractCloneStarObject>()))
			{
				_sourceObjects.Add(orbitObject);
				return;
			}

			if (targetRequired.Equals(orbitObject.GetComponent<AbstractCloneStarObject>()))
			{
				_targetObjects.Add(orbitObject);
				return;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Validate()
		{
			base.Validate();

			if (sourceRequired == null)
			{
				throw new Exception("You must have a source object for the SpaceObjectProximity condition to track");
			}

			if (targetRequired == null)
			{
				throw new Exception("You must have a target object for the SpaceObjectProximity condition to track");
			}
		}
	}
}
