/*
 * Spawns every follow-effect prefab to track one chosen target. When detachOnDeath is set, it
 * releases those effects after the owner dies. The _followEffects list is the state shared between
 * InitEffects and the death handler.
 */
namespace VFX
{
	public sealed class OrbitObjectFollowEffect : AbstractOrbitObjectEffect
	{
		[UnityEngine.SerializeField]
		public UnityEngine.Transform overrideTransform;
		[UnityEngine.SerializeField]
		[Code.Utilities.Attributes.BoolToggleButtons("Projectile Trail", "OrbitObject trail")]
		public bool isProjectileTrail;
		[UnityEngine.SerializeField]
		public SYSALIN.Space.Projectiles.SyncedProjectile projectile;
		[UnityEngine.SerializeField]
		public bool detachOnDeath;
		[UnityEngine.SerializeField]
		public float secondsUntilSelfDestroy;
		[UnityEngine.Header("Spawns ALL follow up entries")]
		[UnityEngine.SerializeField]
		public AbstractFollowTarget[] followEffectPrefabs;

		public readonly System.Collections.Generic.List<AbstractFollowTarget> _followEffects = new();
	
		public override void InitEffects()
		{
			_orbitObject = GetObjectOwner();
			// The target is the first of these that is set: the override transform, the
			// projectile's transform for projectile trails, the owner, and then this component's
			// transform.
			var target = overrideTransform != null ? overrideTransform
				: isProjectileTrail && projectile != null ? projectile.transform
				: _orbitObject != null ? _orbitObject.transform : transform;
			foreach (var prefab in followEffectPrefabs ?? new AbstractFollowTarget[0])
			{
				var effect = SpawnFollowEffect(prefab, target);
				// Only non-null results from SpawnFollowEffect are kept, so the death handler sees
				// only real effects.
				if (effect != null)
				{
					_followEffects.Add(effect);
				}
			}
			if (detachOnDeath && _orbitObject != null)
			{
				_orbitObject.OnDestroyed += _ =>
				{
					foreach (var effect in _followEffects)
					{
						if (effect != null)
						{
							// FollowTarget is nulled before the delayed destroy, so the effect
							// stays in the scene for secondsUntilSelfDestroy seconds after the
							// death.
							effect.FollowTarget = null;
							UnityEngine.Object.Destroy(effect.gameObject, secondsUntilSelfDestroy);
						}
					}
					// Clearing the list means a repeated destroyed event finds nothing left to
					// release.
					_followEffects.Clear();
				};
			}
		}
	}
}
