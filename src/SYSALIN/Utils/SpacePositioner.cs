using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Utils {
	/// <summary>
	/// Places objects away from other orbit objects by retrying random offsets around a wanted
	/// point.
	/// </summary>
	public static class SpacePositioner {
		public const float DEFAULT_AVOID_DISTANCE = 25;
		public const float DEFAULT_SPHERE_RADIUS = 100;
		public const float DEFAULT_FLATTEN_Y_MULTIPLIER = 0.25f;
		public const int MAX_TRY_AMOUNT = 10;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector3 GetEmptyPosition(Vector3 originalPos, GameSessionSector sector,
			OrbitObject objectNeedingPosition = default, float avoidDistance = DEFAULT_AVOID_DISTANCE, float randomOffset = DEFAULT_SPHERE_RADIUS,
			float flattenYMultiplier = DEFAULT_FLATTEN_Y_MULTIPLIER) {
			return GetEmptyPosition(originalPos, GetOrbitObjectPositionsInSector(sector, objectNeedingPosition), avoidDistance, randomOffset, flattenYMultiplier);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector3 GetEmptyPosition(Vector3 originalPos, IEnumerable<Vector3> blockedPositions,
			float avoidDistance = DEFAULT_AVOID_DISTANCE, float sphereRadius = DEFAULT_SPHERE_RADIUS, float flattenYMultiplier = DEFAULT_FLATTEN_Y_MULTIPLIER) {
			var pos = originalPos;

			// The first check uses the original point unchanged, so at most MAX_TRY_AMOUNT - 1
			// random points are tried; the last point is returned even if it is still occupied.
			for (int tried = 1; IsPositionOccupied(pos, blockedPositions, avoidDistance) && tried < MAX_TRY_AMOUNT; tried++) {
				// Each retry is drawn around the original point, not the previous try, so attempts
				// never drift further out than sphereRadius.
				pos = GetRandomPositionInSphere(originalPos, sphereRadius, flattenYMultiplier);
			}

			return pos;
		}

		/// <summary>
		/// Checks if a position is occupied by a star
		/// </summary>
		/// <param name="position">The position to check</param>
		/// <param name="sector">The sector for the object's position</param>
		/// <param name="avoidDistance">The minimum distance from any star</param>
		/// <returns>True if the position is occupied, false otherwise</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsPositionOccupied(Vector3 position, GameSessionSector sector, OrbitObject objectNeedingPosition = default, float avoidDistance = DEFAULT_AVOID_DISTANCE) {
			// Rebuilds the lazy position list on every call, so each check walks the whole
			// registry again.
			return IsPositionOccupied(position, GetOrbitObjectPositionsInSector(sector, objectNeedingPosition), avoidDistance);
		}

		/// <summary>
		/// Checks if a position is occupied by a star
		/// </summary>
		/// <param name="position">The position to check</param>
		/// <param name="blockedPositions">The positions to check</param>
		/// <param name="avoidDistance">The minimum distance from any star</param>
		/// <returns>True if the position is occupied, false otherwise</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsPositionOccupied(Vector3 position, IEnumerable<Vector3> blockedPositions, float avoidDistance) {
			// An empty list never blocks, so any position counts as free.
			foreach (var pos in blockedPositions) {
				// Strictly less than: a position exactly avoidDistance away is free.
				if (Vector3.Distance(pos, position) < avoidDistance) {
					return true;
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector3 GetRandomPositionInSphere(Vector3 centerPosition, float sphereRadius, float flattenYMultiplier) {
			// Y is scaled before the radius, so with the default multiplier 0.25 and radius 100
			// the offset spans ±100 on X and Z but only ±25 on Y.
			return Vector3.Scale(UnityEngine.Random.insideUnitSphere, new Vector3(1, flattenYMultiplier, 1)) * sphereRadius + centerPosition;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<Vector3> GetOrbitObjectPositionsInSector(GameSessionSector sector, OrbitObject objectNeedingPosition = default) {
			// Lazy iterator: the registry is read when enumeration starts, so objects registered
			// or removed later are reflected in each new enumeration.
			var allObjects = ObjectRegistry.Instance.AllObjects;

			// There's only one star and it's ourself. We're the first star.
			if (allObjects.Count <= 1 && objectNeedingPosition != null) {
				yield break;
			}

			foreach (var o in allObjects) {
				// Called on each registered object, so objectNeedingPosition may be null here
				// without throwing.
				if (o.Equals(objectNeedingPosition)) {
					continue;
				}
				
				if (o is OrbitObject _o) {
					if (_o.Sector == sector) {
						yield return (_o.transform.position);
					}
				}
			}
		}
		
		/// <summary>
		/// Yields where each entering jumper in the sector will end its trajectory, for use as
		/// blocked positions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<Vector3> GetJumperEnterPositionsAtSector(GameSessionSector sector) {
			var allObjects = ObjectRegistry.Instance.AllObjects;

			foreach (var o in allObjects) {
				if (o is SpaceJumper _o) {
					if (_o.Sector == sector) {
						if (_o.IsEntering) {
							yield return (_o.Trajectory.CalculateEnd(_o.transform));
						}
					}
				}
			}
		}
	}
}
