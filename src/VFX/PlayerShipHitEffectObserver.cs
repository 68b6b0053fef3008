/*
 * Screen effect applier with a serialized chance and ranges for intensity and duration. It also
 * holds runtime fields for the player ship, a duration timestamp and an active flag.
 */
namespace VFX
{
	public class PlayerShipHitEffectObserver : ScreenEffectApplier
	{
		[UnityEngine.SerializeField]
		public float chanceOfOccuring;
		[UnityEngine.SerializeField]
		public float minIntensity;
		[UnityEngine.SerializeField]
		public float maxIntensity;
		[UnityEngine.SerializeField]
		public float minDuration;
		[UnityEngine.SerializeField]
		public float maxDuration;

		public SYSALIN.Space.PlayerControlledShip _playership;
		public float _durationTimestamp;
		public bool _isEffectActive;
	}
}
