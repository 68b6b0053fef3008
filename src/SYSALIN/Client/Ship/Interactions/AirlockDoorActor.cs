/*
 * Adds to DoorActor the diode arrays, a safety-state event and an Airlock reference for an airlock
 * door; it declares no methods.
 */
using SYSALIN.Client.Ship.Views;
using SYSALIN.Client.Utils;
using SYSALIN.Ship.Hull;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
	public class AirlockDoorActor : DoorActor
	{
		[SerializeField] public Diode[] isSafeColoredDiodes;
		[SerializeField] public Diode[] pressurizationBlinkingDiodes;

		[SerializeField] public BoolEvent safetyStateChanged = new();
		public Airlock _airlock;
	}
}
