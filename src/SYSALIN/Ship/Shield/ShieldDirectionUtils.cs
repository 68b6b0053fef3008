/*
 * Maps a rotation to a ShieldDirection from its Euler X and Z angles only; Y is ignored and
 * near-identity rotations give 0.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Ship.Shield {
	public static class ShieldDirectionUtils {
		public static ShieldDirection RotationToShieldDirection( Quaternion rot) {
			var eulerAngles = rot.eulerAngles;
			var x = eulerAngles.x;
			var z = eulerAngles.z;
			var axisViewDir = 0f;

			if( x is > 45f and < 315f ) {
				axisViewDir = x > 180f ? 270f : 90f;
			} else if( z is > 45f and < 315f ) {
				axisViewDir = z > 180f ? 180f : 0f;
			}

			// E.g. 270 gives (270 + 45) / 90 = 3.
			var index = ( ( int )( axisViewDir + 45f ) ) / 90;
			return ( ShieldDirection )( index & 3 );
		}
	}
}
