/*
 * Spawns each configured debris prefab in orbit space when the owning orbit object is destroyed.
 * An owner is required for anything to be subscribed.
 */
namespace VFX
{
	public sealed class OrbitObjectSpawnSimpleDebrisOnDeath : AbstractOrbitObjectEffect
	{
		[System.Serializable]
		public class DebrisTypeAndDirection
		{
			public UnityEngine.GameObject Prefab;
			public UnityEngine.Transform SpawnTransform;
			public UnityEngine.Transform MovementDirectionTransform;
		}

		[UnityEngine.SerializeField]
		public OrbitObjectSpawnSimpleDebrisOnDeath.DebrisTypeAndDirection[] debrisTypes;
	
		public override void InitEffects()
		{
			_orbitObject = GetObjectOwner();
			if (_orbitObject == null)
			{
				return;
			}
			_orbitObject.OnDestroyed += _ =>
			{
				foreach (var debris in debrisTypes ?? new DebrisTypeAndDirection[0])
				{
					// A missing spawn transform falls back to this component's transform.
					var spawn = debris.SpawnTransform != null ? debris.SpawnTransform : transform;
					// A missing direction transform falls back to the spawn transform's rotation.
					// Only the spawn transform's position is passed on, while the rotation comes
					// from this choice.
					var direction = debris.MovementDirectionTransform != null ? debris.MovementDirectionTransform.rotation : spawn.rotation;
					SpawnVfxInOrbitSpace(debris.Prefab, spawn.position, direction);
				}
			};
		}
	}
}
