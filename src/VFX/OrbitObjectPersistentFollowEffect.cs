/*
 * Spawns damage effects, such as smoke, at random child positions as the owning orbit object loses
 * hit points. One effect is spawned for each threshold fraction of its starting hit points.
 * InitEffects collects the positions, records the starting hit points and subscribes
 * OnHitPointsChanged. That handler then computes the damage tier and spawns effects until the
 * recorded tier catches up. Each position is used at most once.
 */
namespace VFX
{
	public sealed class OrbitObjectPersistentFollowEffect : AbstractOrbitObjectEffect
	{
		[UnityEngine.Header("Basic info")]
		[UnityEngine.SerializeField]
		public bool pauseParticleEffectsDuringImpulseJump;
		[UnityEngine.SerializeField]
		public float threshold;
		[UnityEngine.Header("Add things like smokes and fires to this list")]
		[UnityEngine.SerializeField]
		public AbstractFollowTarget[] persistentDamageEffectPrefabs;
		[UnityEngine.SerializeField]
		public UnityEngine.Transform persistentEffectPositionParent;
		public readonly System.Collections.Generic.List<UnityEngine.Transform> _availableEffectPositions = new();
		public readonly System.Collections.Generic.List<AbstractFollowTarget> _followEffects = new();
		public readonly SYSALIN.Network.AutoUnsubscribeCollection _listeners;
		public float _lastHitPointTier;
		public float _startHitPoints;
	
		public override void InitEffects()
		{
			_orbitObject = GetObjectOwner();
			// The tier calculation divides by threshold, so a zero or negative threshold skips
			// setup entirely.
			if (_orbitObject == null || threshold <= 0f)
			{
				return;
			}
			if (persistentEffectPositionParent != null)
			{
				foreach (UnityEngine.Transform child in persistentEffectPositionParent)
				{
					_availableEffectPositions.Add(child);
				}
			}
			// The hit points at setup are the base for every later damage fraction.
			_startHitPoints = _orbitObject.HitPoints;
			_lastHitPointTier = 0f;
			_orbitObject.HitPointsChanged += OnHitPointsChanged;
			// The handler is removed on destruction, so later hit point changes spawn nothing.
			_orbitObject.OnDestroyed += _ => _orbitObject.HitPointsChanged -= OnHitPointsChanged;
		}

		/// <summary>
		/// Spawns one damage effect at a free position for each tier of lost hit points.
		/// </summary>
		public void OnHitPointsChanged(float hitPoints, float previous)
		{
			if (_startHitPoints <= 0f)
			{
				return;
			}
			// The handler reads the owner's HitPoints, not the hitPoints argument. Example: with a
			// start of 200, a current 110 and threshold 0.2, (1 - 0.55) / 0.2 = 2.25, which floors
			// to tier 2.
			var tier = UnityEngine.Mathf.Floor((1f - _orbitObject.HitPoints / _startHitPoints) / threshold);
			// The loop stops when the tiers have caught up, the positions run out or there are no
			// prefabs. Healing lowers the tier, but _lastHitPointTier never goes back down.
			while (_lastHitPointTier < tier && _availableEffectPositions.Count > 0 && persistentDamageEffectPrefabs != null && persistentDamageEffectPrefabs.Length > 0)
			{
				_lastHitPointTier++;
				var index = UnityEngine.Random.Range(0, _availableEffectPositions.Count);
				var position = _availableEffectPositions[index];
				// Removing the used position stops two effects from sharing a spot.
				_availableEffectPositions.RemoveAt(index);
				var prefab = persistentDamageEffectPrefabs[UnityEngine.Random.Range(0, persistentDamageEffectPrefabs.Length)];
				var effect = SpawnFollowEffect(prefab, position);
				if (effect != null)
				{
					_followEffects.Add(effect);
				}
			}
		}
	}
}
