/*
 * Steps a ShieldDirection to its neighbours and turns it into rotations, treating the enum value
 * as a count of 90 degree steps.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Ship.Shield {
	public static class ShieldDirectionExtensions {
		public static ShieldDirection GetCCWDirection( this ShieldDirection direction) {
			// Masking with 3 wraps the result into 0 to 3; e.g. 0 minus 1 is -1, and -1 & 3 is 3.
			return ( direction - 1 ) & ( ShieldDirection )0x3;
		}

		public static ShieldDirection GetCWDirection( this ShieldDirection direction) {
			return ( direction + 1 ) & ( ShieldDirection )0x3;
		}

		public static Quaternion ToRotationYAxis( this ShieldDirection direction) {
			return Quaternion.Euler(0, 90f * ( int )direction, 0);
		}

		public static Quaternion ToRotationZAxis( this ShieldDirection direction) {
			return Quaternion.Euler(90f * ( int )direction, 90, 90f);
		}
	}
}
