using System;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI {

	/// <summary>
	/// Wanders by picking random points around the AI's current position, and scans for targets
	/// every tick.
	/// </summary>
	[Serializable]
	public class BehRoam : BaseBehaviour {

		/// <summary>
		/// Minimum distance for AI to travel to waypoint
		/// </summary>
		[SerializeField]
		public float randomDistanceMin;

		/// <summary>
		/// Maximum distance for AI to travel to waypoint
		/// </summary>
		[SerializeField]
		public float randomDistanceMax;

		/// <summary>
		/// Multiplier for range over local Y-axis to generate new waypoints between
		/// </summary>
		[SerializeField]
		public float yWaypointMultiplier;

		/// <summary>
		/// If ai should roam for a limited amount of time, use this to enable that
		/// </summary>
		[SerializeField]
		public bool hasLimitedDuration;
		/// <summary>
		/// Duration AI will be roaming as part of this behaviour
		/// </summary>
		[SerializeField]
		public float duration;

		public ActMoveToPoint moveAction;
		
		/// <summary>
		/// Timestamp when move action was activated
		/// </summary>
		public int activationTimestamp;

		public ActScanForTargets scanAction;

		public virtual string ActionText() {
			return "Roaming";
		}
		public override NPCState State { get { return NPCState.Roaming; } }

		public override void Initialize(NpcAI ai) {
			base.Initialize(ai);
			moveAction?.Initialize(ai, this);
			scanAction?.Initialize(ai, this);
		}

		/// <summary>
		/// Started as the default, without a command, the roam still needs a point to head for.
		/// </summary>
		public override void OnBehaviourStart() {
			base.OnBehaviourStart();
			moveAction.TryActivateAction(GenerateRoamTarget());
		}

		public override void Tick() {
			// A new roam point is chosen only when the previous move has stopped running.
			if (!moveAction.ExecuteBehaviour()){
				moveAction.TryActivateAction(GenerateRoamTarget());
			}
			scanAction.ExecuteBehaviour();
		}

		public virtual Vector3 GenerateRoamTarget() {
			var randomVector = UnityEngine.Random.insideUnitSphere;
			// Flattens or stretches the offset vertically before normalising. A multiplier of 0
			// keeps roaming level, unless the random vector is vertical.
			randomVector.y *= yWaypointMultiplier;
			// Normalising makes the distance exactly a value in [min, max] whatever the sphere
			// sample's length. For example, min 100 and max 300 give points 100 to 300 units away.
			var offset = randomVector.normalized * UnityEngine.Random.Range(randomDistanceMin, randomDistanceMax);
			return AI.transform.position + offset;
		}

		public Vector3 GenerateRandomRoamTarget() {
			var randomVector = UnityEngine.Random.insideUnitSphere;
			randomVector.y *= yWaypointMultiplier;
			// The offset is not scaled, so this point lies within about one unit of the AI, or
			// within |yWaypointMultiplier| units vertically.
			return AI.transform.position + randomVector;
		}

		public override bool IsCompleted() {
			return false;
		}

		public override bool TryActivateBehaviour(BaseCommand command) {
			return moveAction.TryActivateAction(GenerateRoamTarget());
		}

		public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
			moveAction.WriteData(stream, info);
		}

		public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
			moveAction.ReadData(stream, info);
		}

	}
}
