/*
 * Component holding settings for player ship damage effects, such as explosions and sparks. These
 * are one prefab, a parent of candidate positions, a random time range and a jitter value. Its
 * runtime fields cover a single effect instance with its particle system and FMOD event emitter, a
 * timer, and lists of candidate and recently triggered positions.
 */
namespace VFX
{
	public class PlayerShipHullDegredationEffect : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// HISTORY_POSITION_COUNT is fixed at 2.
		/// </summary>
		public const int HISTORY_POSITION_COUNT = 2;
		[UnityEngine.Header("Add things like RANDOM EXPLOSIONS and SPARKS")]
		[UnityEngine.SerializeField]
		public UnityEngine.GameObject damageEffectPrefab;
		[UnityEngine.SerializeField]
		public UnityEngine.Transform randomDamageEffectPositionParent;
		[UnityEngine.SerializeField]
		public float minRandomTime;
		[UnityEngine.SerializeField]
		public float maxRandomTime;
		[UnityEngine.SerializeField]
		public float jitter;

		public UnityEngine.Transform _damageEffectInstance;
		public UnityEngine.ParticleSystem _damageEffectInstanceParticles;
		public FMODUnity.StudioEventEmitter _damageEffectInstanceSound;
		public float _timer;

		public SYSALIN.Space.PlayerControlledShip _playerShip;
		public readonly System.Collections.Generic.List<UnityEngine.Transform> _randomDamageEffectPositions;
		public readonly System.Collections.Generic.List<UnityEngine.Transform> _lastTriggeredDamagePositions;
	}
}
