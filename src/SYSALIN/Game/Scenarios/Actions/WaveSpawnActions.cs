/*
 * Data types for placing and orienting objects spawned by scenario waves. DistributionSettings
 * holds the spread parameters. OrientationConfig holds an orientation mode with offset and jitter.
 * GetRotation turns an orientation mode into a rotation for a spawn position using the session,
 * the player's ship and an optional object reference. SpawnHandle carries one spawn's position,
 * sector, override distribution and context object to whatever performs the spawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Code.Utilities;
using Code.Utilities.Attributes;
using SYSALIN.Client.Utils;
using DG.DemiLib;
using ResourceAssets;
using Range = DG.DemiLib.Range;

namespace SYSALIN.Game.Scenarios.Actions {
	[Serializable]
	public class DistributionSettings {
		[Serializable] public enum Mode {RandomInSphere, CircleFormation}
		public Mode                    mode;
		public float                   minimumDistanceBetweenObjects;
		public float                   yPositionMultiplier;
		public Range                   distanceFromCenter;
		public float                   angleJitter;
		[FormerlySerializedAs("yJitter")]
		public float                   planeJitter;
		[BoolToggleButtons("Vertical", "Horizontal")]
		public bool                    isVerticalPlane;
		public float                   distributionRadius;
		public Vector3                 orientationJitter;
		public DistributionMode        distributionMode;
		/// <summary>
		/// Keeps 8 unless it is set explicitly, since Default and both constructors leave it alone.
		/// </summary>
		public int                     distributionAmount = 8;
		public bool                    avoidBlockedPositions;
		public DistributionStyle       style;

		public DistributionSettings() {
		}

		/// <summary>
		/// A spread in one plane (vertical or horizontal) of the given style and radius.
		/// </summary>
		public DistributionSettings(bool isVertical, DistributionStyle distributionStyle, float radius) {
			isVerticalPlane = isVertical;
			style = distributionStyle;
			distributionRadius = radius;
		}

		
		/// <summary>
		/// Returns a new instance on every read, so callers can change it without affecting others.
		/// It spreads objects 6 to 18 units from the centre and at least 10 units apart.
		/// </summary>
		public static DistributionSettings Default {
			get {
				return new DistributionSettings() {
					mode = Mode.RandomInSphere,
					minimumDistanceBetweenObjects = 10f,
					yPositionMultiplier = 1f,
					distanceFromCenter = new Range(6f, 18f),
					angleJitter = 60f,
					planeJitter = 60f,
					isVerticalPlane = false,
					distributionRadius = 50f,
					orientationJitter = new Vector3(0, 360, 0)
				};
			}
		}
	}

	[Serializable]
	/// <summary>
	/// Configuration data for orientation mode settings.
	/// </summary>
	public partial struct OrientationConfig {
		public OrientationMode          orientationMode;
		public CsObjectReference        orientationObjectRequired;
		public float                    orientationOffset;
		public float                    orientationJitter;

		/// <summary>
		/// A turn about the vertical axis by the offset, give or take the jitter, in degrees.
		/// </summary>
		public Quaternion orientation => Quaternion.Euler(0f, orientationOffset + UnityEngine.Random.Range(-orientationJitter, orientationJitter), 0f);
		
		public OrientationConfig(
			OrientationMode mode, 
			CsObjectReference orientationObject, 
			float offset, 
			float jitter
		) {
			orientationMode = mode;
			orientationObjectRequired = orientationObject;
			orientationOffset = offset;
			orientationJitter = jitter;
		}
	}
	
	public static class OrientationModeExtensions {
		public static Quaternion GetRotation(
			this OrientationMode mode,
			Classifier.ClassifierContext context, 
			Vector3 spawnPosition, 
			float offset, 
			float jitter,
			GameSessionSector sessionSector,
			CsObjectReference orientationObject
		) {
			// Stays at the origin unless an object reference supplies a position; LookAtPlayer
			// aims from spawnPosition instead.
			Vector3 position = Vector3.zero;
			
			switch(mode) {
				// Any mode not listed falls through to Random. Each Euler angle comes from a point
				// inside a sphere of radius jitter, so each is within ±jitter degrees, for example
				// ±30 with jitter 30.
				default:
				case OrientationMode.Random:
					return Quaternion.Euler(UnityEngine.Random.insideUnitSphere * jitter);
				// Faces the current wave performer's move direction, then pitches by offset about
				// its local x axis. Jitter is not applied.
				case OrientationMode.MovingForward:
					return context.session.currentWave.performer.MoveTargetDirection.LookRotationToRotationOnly() *
					       Quaternion.Euler(offset, 0, 0);

				// Faces from spawnPosition toward the player's ship, ignoring offset and jitter.
				case OrientationMode.LookAtPlayer:
					return (context.game.GameSession.Player.ActiveShip.Position - spawnPosition).LookRotationToRotationOnly();

				case OrientationMode.ObjectRef:

					// When the reference cannot be found, it logs a warning and returns the
					// identity rotation.
					if(GameProgram.TryFind(orientationObject, out var params_object))
						position = params_object.transform.position;
					else {
						Debug.LogWarning($"Could not get required Orientation Params {params_object}", context.session.waveParams.orientationObject.Value);
						return Quaternion.identity;
					}

					// Applies a random angle of −180 to 180 degrees on each axis to the rotation
					// that looks from the referenced object toward the player's ship.
					return Quaternion.Euler(
						UnityEngine.Random.Range(-180f, 180f),
						UnityEngine.Random.Range(-180f, 180f),
						UnityEngine.Random.Range(-180f, 180f)
					) * (context.game.GameSession.Player.ActiveShip.Position - position).LookRotationToRotationOnly();		
			}
		}
	}
	
	public partial class SpawnHandle {
		public Vector3 Position;
		public readonly Quaternion Rotation;
		public readonly Dictionary<byte, object> InstantiationData;
		public readonly DistributionSettings OverrideDistribution;
		public readonly SYSALIN.Space.OrbitObject TriggerOrbitObject;
		public readonly UnityEngine.Object ContextObject;
		public readonly bool TriggerJumpIn;
		public readonly bool JumpBeginsCharged;
		public GameSessionSector SessionSector { get; set; }

		public SpawnHandle() {
			Rotation = Quaternion.identity;
			InstantiationData = new Dictionary<byte, object>();
		}

		/// <summary>
		/// A spawn in sector; a context object that is an orbit object also counts as the trigger.
		/// </summary>
		public SpawnHandle(GameSessionSector sector, DistributionSettings overrideDistribution, UnityEngine.Object contextObject) : this() {
			SessionSector = sector;
			OverrideDistribution = overrideDistribution;
			ContextObject = contextObject;
			// Null when the context object is not an OrbitObject.
			TriggerOrbitObject = contextObject as SYSALIN.Space.OrbitObject;
		}

		public void SetSector(GameSessionSector sector) {
			SessionSector = sector;
		}
	}
}
