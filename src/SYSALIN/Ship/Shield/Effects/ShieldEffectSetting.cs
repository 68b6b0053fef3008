/*
 * The colors a shield emitter shows when disabled, charging normally, charging low, full and hit.
 * ColorUsage(false, true) makes each color HDR without alpha.
 */
using UnityEngine;

namespace SYSALIN.Ship.Shield.Effects
{
	[CreateAssetMenu(fileName = "ShieldEmitterColorSetting", menuName = "ScriptableObjects/ShieldEmitterColorSetting")]
	public partial class ShieldEffectSetting : ScriptableObject
	{
		[Header("Color properties")]
		[ColorUsage(false, true)]
		public Color IsDisabled;

		[ColorUsage(false, true)]
		public Color IsChargingNormal;

		[ColorUsage(false, true)]
		public Color IsChargingLow;

		[ColorUsage(false, true)]
		public Color IsFull;

		[ColorUsage(false, true)]
		public Color IsHit;
	}
}
