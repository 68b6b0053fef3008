using System;
using UnityEngine;

namespace Gameplay.NPC.AI {

	/// <summary>
	/// Roams like BehRoam, but keeps each picked point within randomDistanceMax of RoamAreaCenter.
	/// </summary>
	[Serializable]
	public class BehRoamAroundPosition : BehRoam {

		public Vector3 RoamAreaCenter;


		public override string ActionText() {
			return "Roaming Around Position";
		}

		public override Vector3 GenerateRoamTarget() {
			return GenerateRandomRoamTargetInArea();
		}

		public Vector3 GenerateRandomRoamTargetInArea() {

			// Picks a point around the AI's own position first, then pulls it back toward the
			// centre.
			Vector3 roamTarget = base.GenerateRoamTarget();

			//Now see if this is still within the roaming area
			Vector3 directionFromRoamCenter = roamTarget - RoamAreaCenter;

			//Check distance from center - if the distance is larger than the maximum roam distance, clamp the roaming target to that distance from the roaming center
			if(directionFromRoamCenter.magnitude > randomDistanceMax) {
				// Clamps to the sphere surface. For example, a point 500 from the centre with a
				// maximum of 300 becomes 300 from the centre in the same direction.
				directionFromRoamCenter = directionFromRoamCenter.normalized * randomDistanceMax;
			}

			//Finally, take position of agent and center, and add direction to it. This will miniscally take agents roamTarget and move
			//it within the roam area
			return RoamAreaCenter + directionFromRoamCenter;
		}

		public override bool TryActivateBehaviour(BaseCommand command) {
			return moveAction.TryActivateAction(GenerateRoamTarget());
		}
	}
}
