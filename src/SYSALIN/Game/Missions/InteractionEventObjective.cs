/*
 * Counts firings of the named interaction event and hands each firing to CheckCompletionState. It
 * also points markers at every scene object that carries the markerTags tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 649

namespace SYSALIN.Game.Missions {
	
	[Serializable]
	public class InteractionEventObjective : MissionBehaviour {

		public string interactionEvent;

		public int numberOfInteractionsRequired;

		[Tooltip("Require an amount of Events to be fired before completion is achieved. Anything below 2 triggers on first event that matches")]
		public string markerTags;
		
		public int _eventsReceived = 0;
		
		public override float UpdateInterval => 1.0f;
		

		public override void Run()
		{
			// The event name comes from interactionEvent. Each firing raises _eventsReceived by
			// one, whatever string it carries.
			GameEventDispatcher.AddListener<string>(interactionEvent, OnInteractionEventTriggered);
		}

		public void OnInteractionEventTriggered(string triggeredEvent)
		{
			// Add counter when triggered
			++_eventsReceived;

			// Check for completion
			CheckCompletionState();
		}

		public GameObject[] GetMarkerTransforms()
		{
			// markerTags is a Unity tag name, and the lookup runs fresh on every call.
			return GameObject.FindGameObjectsWithTag(markerTags);
		}
		
		public override IEnumerable<Transform> GetMarkerTargets()
		{
			GameObject[] gameObjects = GetMarkerTransforms();

			foreach (var marker in gameObjects)
			{
				yield return marker.transform;
			}		
		}
	}
}
