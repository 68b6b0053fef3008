/*
 * Invokes OnDeath and spawns each configured effect in orbit space when the owning orbit object is
 * destroyed.
 */
namespace VFX
{
	public sealed class OrbitObjectDeathEffect : AbstractOrbitObjectEffect
	{
		public UnityEngine.Events.UnityEvent OnDeath;
		public bool AllowNullSector;
		[UnityEngine.Serialization.FormerlySerializedAs("deathVfxPrefabs")]
		public HitVfxWithPositions[] DeathVfxPrefabs;
	
		public override void InitEffects()
		{
			_orbitObject = GetObjectOwner();
			// With no owner, nothing is subscribed and the effect never fires.
			if (_orbitObject == null)
			{
				return;
			}
			_orbitObject.OnDestroyed += dead =>
			{
				// A death with no sector is ignored unless AllowNullSector is set, so OnDeath is
				// skipped too.
				if (!AllowNullSector && dead.Sector == null)
				{
					return;
				}
				OnDeath?.Invoke();
				foreach (var vfx in DeathVfxPrefabs ?? new HitVfxWithPositions[0])
				{
					// An entry without a spawn transform falls back to this component's transform.
					SpawnVfxInOrbitSpace(vfx.prefab, vfx.spawnTransform != null ? vfx.spawnTransform : transform);
				}
			};
		}
	}
}
