namespace VFX
{
	/// <summary>
	/// Adds lasting damage effects, such as smoke and fire, as hit points fall.
	/// </summary>
	public sealed class OrbitObjectPersistentFollowEffect : AbstractOrbitObjectEffect
	{
		[UnityEngine.Header("Basic info")]
		[UnityEngine.SerializeField]
		public bool pauseParticleEffectsDuringImpulseJump;
		/// <summary>
		/// Fraction of hit points that makes up one damage tier.
		/// </summary>
		[UnityEngine.SerializeField]
		public float threshold;
		[UnityEngine.Header("Add things like smokes and fires to this list")]
		[UnityEngine.SerializeField]
		public AbstractFollowTarget[] persistentDamageEffectPrefabs;
		[UnityEngine.SerializeField]
		public UnityEngine.Transform persistentEffectPositionParent;
		/// <summary>
		/// Spawn positions still free; positions are taken from here so that effects do not stack
		/// on one spot.
		/// </summary>
		public readonly System.Collections.Generic.List<UnityEngine.Transform> _availableEffectPositions;
		public readonly System.Collections.Generic.List<AbstractFollowTarget> _followEffects;
		public readonly SYSALIN.Network.AutoUnsubscribeCollection _listeners;
		/// <summary>
		/// Last tier that spawned an effect, measured against the starting hit points.
		/// </summary>
		public float _lastHitPointTier;
		public float _startHitPoints;
	}
}
