/*
 * Plain value type holding shield tuning numbers, with a scaled copy, a fixed default and a
 * multi-line text dump.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Ship.Shield {
	[Serializable]
	public struct ShieldConfig {
		public ShieldConfig( float hitPoints, float rechargeSpeed, float rechargeDelay, float absorption) {
			this.hitPoints = hitPoints;
			this.rechargeSpeed = rechargeSpeed;
			this.rechargeDelay = rechargeDelay;
			this.absorption = absorption;
		}

		public float hitPoints;
		[Tooltip("Shield hit points gained per second")]
		public float rechargeSpeed;
		[Tooltip("When ship is damaged, seconds before shield starts recharging")]
		public float rechargeDelay;
		[Tooltip("Fraction of damage piercing shield and directly damaging ship")]
		public float absorption;

		/// <summary>
		/// Every field is scaled by the same factor, delay and absorption included; e.g. Default
		/// times 2 gives 1000 HP, 40 per second, a 10 second delay and 0.05 absorption.
		/// </summary>
		public ShieldConfig CopyWithMultiplier( float multiplier)
		{
			return new ShieldConfig {
				hitPoints = hitPoints * multiplier,
				rechargeSpeed = rechargeSpeed * multiplier,
				rechargeDelay = rechargeDelay * multiplier,
				absorption = absorption * multiplier,
			};
		}

		public static ShieldConfig Default {
			// Built anew on each read, so each caller gets its own copy.
			get => new ShieldConfig(500, 20, 5, 0.025f);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString() {
			var sb = new System.Text.StringBuilder();
			sb.AppendLine(GetType().Name);
			sb.AppendLine($"{nameof(hitPoints)} = {hitPoints}");
			sb.AppendLine($"{nameof(rechargeSpeed)} = {rechargeSpeed}");
			sb.AppendLine($"{nameof(rechargeDelay)} = {rechargeDelay}");
			sb.AppendLine($"{nameof(absorption)} = {absorption}");
			return sb.ToString();
		}
	}
}
