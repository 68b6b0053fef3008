using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Utils {
	public static class VectorUtils {
		/// <summary>
		/// Returns the vector with the Y axis set to zero
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector3 RemoveY(this Vector3 position) {
			position.y = 0;
			return position;
		}

		/// <summary>
		/// Returns the vector with the Z axis set to zero
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector3 RemoveZ(this Vector3 position) {
			position.z = 0;
			return position;
		}

		/// <summary>
		/// Calculates the distance between a and b without the Y axis
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float DistanceXZ(Vector3 a, Vector3 b) {
			// Horizontal distance only: height difference is ignored entirely.
			return (a - b).RemoveY().magnitude;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ScaleAround(this Transform target, Vector3 pivot, Vector3 newScale) {
			// Moves the object so the pivot stays fixed while the scale changes; the pivot is in
			// the parent's local space, like localPosition.
			Vector3 A = target.localPosition;
			Vector3 localScale = target.localScale;
			
			Vector3 B = A - pivot;
			// An axis whose current scale is zero keeps its offset unchanged (ratio 1) instead of
			// dividing by zero. Example: scale 2 to 4 doubles the offset from the pivot.
			Vector3 C = Vector3.Scale(B, new Vector3(
				localScale.x != 0 ? newScale.x / localScale.x : 1,
				localScale.y != 0 ? newScale.y / localScale.y : 1,
				localScale.z != 0 ? newScale.z / localScale.z : 1)
			);
			Vector3 D = pivot + C;
			target.localPosition = D;

			target.localScale = newScale;
		}
	}
}
